/*
 * Draws the random outcomes of a slot-style game with UnityEngine.Random. These cover mode
 * promotions by setting, small roles during a zone and during a bonus, whether a bonus is won and
 * which kind, push-button colour effects, countdown game counts and a reach display. The methods
 * keep no state of their own and share only Unity's global random sequence, so the order of calls
 * changes which value each draw gets. Bonus decisions funnel into the single-mode lotCompBonus,
 * which picks REG, N_BIG or S_BIG, and lotPushButtonEffectPatern hands colour choice to
 * lotPushEffect. getCompBonus and getResult translate bonus values between the KOYAKU and
 * COMP_BONUS enums.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// 役抽選機能クラス
/// </summary>
public class LotTransaction : MonoBehaviour
{
    /// <summary>
    /// Exclusive upper bound for the zone small-role draw, so lotZoneKoyaku sees values 0 to 65535
    /// and each band width is read against 65536.
    /// </summary>
    private const int COMP_RAND = 0x10000;
    /// <summary>
    /// Holds 50 and is used as a plain threshold in several draws: the MODE_D bell percentage in
    /// lotCompBonus, the upper limit of some push-effect ranges, and the even white/red split in
    /// lotBonusReach.
    /// </summary>
    private const int UNDER_32_RANGE = 50;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 現在モードから移行残りモードを抽選.
    /// </summary>
    /// <param name="currentMode">現在モード</param>
    public LocalData.MODE lotNextMode(LocalData.MODE currentMode, LocalData.SETTEI settei)
    {
        // Starts from the current mode, so any draw that misses a threshold leaves the mode as it
        // is. MODE_D returns before drawing, so it is never left through this method. From A, B
        // and C the only possible step is one mode up.
        LocalData.MODE nextMode = currentMode;
        if (currentMode == LocalData.MODE.MODE_D)
        {
            return nextMode;
        }

        // One draw in 0..999 (the int overload excludes the maximum) is shared by every case
        // below, so a threshold of N means N in 1000; for example, 250 is 25%.
        int rand = UnityEngine.Random.Range(0, 1000);

        int compRand = 0;

        switch (currentMode)
        {
            // From MODE_NONE the draw splits as 0..659 to A (66%), 660..959 to B (30%), 960..989
            // to C (3%) and 990..999 to D (1%).
            case LocalData.MODE.MODE_NONE:
                if(rand < 660)
                {
                    nextMode = LocalData.MODE.MODE_A;

                    //ハイモードCHECK処理追加
                    //ハイモード中はMODE_Bのみに移行するため判定追加
                    ServiceCheckUtil util = GameObject.Find("ObjUtil").GetComponent<ServiceCheckUtil>();
                    // When the check is true the A result is replaced by B, so MODE_NONE then goes
                    // to B on 960 of 1000 draws and never to A.
                    if (util.checkHighModeStart())
                    {
                        nextMode = LocalData.MODE.MODE_B;
                    }

                }
                else if (rand >= 660 && rand < 960)
                {
                    nextMode = LocalData.MODE.MODE_B;
                }
                else if (rand >= 960 && rand < 990)
                {
                    nextMode = LocalData.MODE.MODE_C;
                }
                else
                {
                    nextMode = LocalData.MODE.MODE_D;
                }
                break;
            case LocalData.MODE.MODE_A:
                // The chance of A moving to B rises with the setting: 250, 300, 350, 400, 500 and
                // 1000 in 1000. At SETTEI_6 the bound 1000 is above every draw, so A always moves;
                // an unlisted setting keeps compRand at 0 and A never moves.
                switch(settei)
                {
                    case LocalData.SETTEI.SETTEI_1:
                        compRand = 250;
                        break;
                    case LocalData.SETTEI.SETTEI_2:
                        compRand = 300;
                        break;
                    case LocalData.SETTEI.SETTEI_3:
                        compRand = 350;
                        break;
                    case LocalData.SETTEI.SETTEI_4:
                        compRand = 400;
                        break;
                    case LocalData.SETTEI.SETTEI_5:
                        compRand = 500;
                        break;
                    case LocalData.SETTEI.SETTEI_6:
                        compRand = 1000;
                        break;
                    default:
                        break;
                }
                if (rand < compRand)
                {
                    nextMode = LocalData.MODE.MODE_B;
                }
                break;
            case LocalData.MODE.MODE_B:
                // B moves to C on 150, 150, 200, 200, 250 or 300 draws in 1000 for settings 1 to
                // 6; an unlisted setting leaves the bound at 0 and B stays.
                switch (settei)
                {
                    case LocalData.SETTEI.SETTEI_1:
                        compRand = 150;
                        break;
                    case LocalData.SETTEI.SETTEI_2:
                        compRand = 150;
                        break;
                    case LocalData.SETTEI.SETTEI_3:
                        compRand = 200;
                        break;
                    case LocalData.SETTEI.SETTEI_4:
                        compRand = 200;
                        break;
                    case LocalData.SETTEI.SETTEI_5:
                        compRand = 250;
                        break;
                    case LocalData.SETTEI.SETTEI_6:
                        compRand = 300;
                        break;
                    default:
                        break;
                }

                if (rand < compRand)
                {
                    nextMode = LocalData.MODE.MODE_C;
                }
                break;

            case LocalData.MODE.MODE_C:
                // C moves to D on 30, 30, 60, 60, 120 or 250 draws in 1000 for settings 1 to 6;
                // for example, 12% at SETTEI_5.
                switch (settei)
                {
                    case LocalData.SETTEI.SETTEI_1:
                        compRand = 30;
                        break;
                    case LocalData.SETTEI.SETTEI_2:
                        compRand = 30;
                        break;
                    case LocalData.SETTEI.SETTEI_3:
                        compRand = 60;
                        break;
                    case LocalData.SETTEI.SETTEI_4:
                        compRand = 60;
                        break;
                    case LocalData.SETTEI.SETTEI_5:
                        compRand = 120;
                        break;
                    case LocalData.SETTEI.SETTEI_6:
                        compRand = 250;
                        break;
                    default:
                        break;
                }
                if (rand < compRand)
                {
                    nextMode = LocalData.MODE.MODE_D;
                }
                break;

            default:
                break;
        }

        return nextMode;
    }

    /// <summary>
    /// ゾーン中小役抽選
    /// </summary>
    /// <param name="LocalData.KOYAKU"></param>
    public LocalData.KOYAKU lotZoneKoyaku()
    {
        // Starts as NONE and keeps it for any draw outside the three bands, including the gaps
        // between them such as 0..10000.
        LocalData.KOYAKU result = LocalData.KOYAKU.NONE;
        int rand = UnityEngine.Random.Range(0, LotTransaction.COMP_RAND);

        // Bands exclude their low end. REPLAY covers 10001..19216 (9216 values, about 14.1%), BELL
        // covers 20001..27168 (7168, about 10.9%) and SUIKA covers 30001..32048 (2048, about
        // 3.1%). The remaining 47104 values give NONE, about 71.9%.
        if (rand > 10000 && rand <= 19216)
        {
            result = LocalData.KOYAKU.REPLAY;
        }
        else if(rand > 20000 && rand <= 27168)
        {
            result = LocalData.KOYAKU.BELL;
        }
        else if (rand > 30000 && rand <= 32048)
        {
            result = LocalData.KOYAKU.SUIKA;
        }

            return result;
    }


    /// <summary>
    /// ボーナス中小役抽選
    /// </summary>
    /// <param name="LocalData.BONUS_KOYAKU"></param>
    public LocalData.BONUS_KOYAKU lotBonusKoyaku(LocalData.BONUS_TYPE bonusType, LocalData.SETTEI settei)
    {
        // The NONE start is always overwritten: every path below assigns BELL or SUIKA, so this
        // method never returns NONE.
        LocalData.BONUS_KOYAKU result = LocalData.BONUS_KOYAKU.NONE;
        int rand = UnityEngine.Random.Range(0, 100);

        // For each listed setting, bellBorder plus suikaWeight is 100, so the 0..99 draw splits
        // cleanly; for example, SETTEI_4 gives BELL for 0..83 (84%) and SUIKA for 84..99 (16%).
        int bellBorder = 0;
        int suikaWeight = 0;

        switch (settei)
        {
            case LocalData.SETTEI.SETTEI_1:
                bellBorder = 90;
                suikaWeight = 10;
                break;
            case LocalData.SETTEI.SETTEI_2:
                bellBorder = 88;
                suikaWeight = 12;
                break;
            case LocalData.SETTEI.SETTEI_3:
                bellBorder = 86;
                suikaWeight = 14;
                break;
            case LocalData.SETTEI.SETTEI_4:
                bellBorder = 84;
                suikaWeight = 16;
                break;
            case LocalData.SETTEI.SETTEI_5:
                bellBorder = 82;
                suikaWeight = 18;
                break;
            case LocalData.SETTEI.SETTEI_6:
                bellBorder = 80;
                suikaWeight = 20;
                break;
            default:
                break;
        }

        // With an unlisted setting both bounds stay 0, so the first two tests fail for every draw
        // and the final branch returns BELL.
        if (rand < bellBorder)
        {
            result = LocalData.BONUS_KOYAKU.BELL;
        }
           
        
        else if (rand >= bellBorder && rand < bellBorder+suikaWeight)
        {
            result = LocalData.BONUS_KOYAKU.SUIKA;
        }
        else
        {
            //小役未成立はベル成立として返す.
            result = LocalData.BONUS_KOYAKU.BELL;
        }

       
            return result;
    }

    /// <summary>
    /// ゾーンスタート時のボーナス成否判定
    /// </summary>
    /// <param name="mode">現在のモード</param>
    /// <returns></returns>
    public LocalData.BONUS_TYPE lotCompBonusToZoneStart(LocalData.MODE mode)
    {
        // Returns BONUS_NONE unless the draw falls under the mode's bound. On a hit the kind comes
        // from lotCompBonus(mode), which only returns REG, N_BIG or S_BIG, so BONUS_NONE here
        // always means the draw missed.
        LocalData.BONUS_TYPE result = LocalData.BONUS_TYPE.BONUS_NONE;
        int pool = 1000;
        int rand = UnityEngine.Random.Range(0, pool);

        // Bonus chance at zone start rises with the mode: A 340, B 500, C 670 and D 750 in 1000.
        // MODE_NONE and any other mode fall to default and give no bonus.
        switch (mode)
        {
            case LocalData.MODE.MODE_A:
                if (rand < 340)
                {
                    result = lotCompBonus(mode);
                }
                break;
            case LocalData.MODE.MODE_B:
                if (rand < 500)
                {
                    result = lotCompBonus(mode);
                }
                break;
            case LocalData.MODE.MODE_C:
                if (rand < 670)
                {
                    result = lotCompBonus(mode);
                }
                break;
            case LocalData.MODE.MODE_D:
                if (rand < 750)
                {
                    result = lotCompBonus(mode);
                }
                break;
            default:
                break;
        }

        // Labels the draw HIT whenever the result's integer value is not zero; the text is for
        // display only and does not change the returned value.
        string DEBUG_MESSAGE = "randVal:" + rand + " bonus is " + ((int)result != 0 ? "HIT!" : "NONE...");
        // The debug label is found by name on each call and is optional: when no object named
        // TxtDebug5 exists, the text update is skipped.
        GameObject debugObjTxt = GameObject.Find("TxtDebug5");
        if (debugObjTxt != null)
        {
            debugObjTxt.GetComponent<TextMeshProUGUI>().text = DEBUG_MESSAGE;
        }
        return result;

    }


    /// <summary>
    /// コンプボーナス成否判定.
    /// </summary>
    /// <param name="currentMode">現在のゾーン</param>
    public LocalData.BONUS_TYPE lotCompBonus(LocalData.MODE currentMode, LocalData.KOYAKU resultKoyaku)
    {
        // Makes a two-stage decision. First, a percentage chosen by mode and small role decides
        // whether a bonus is won at all; then lotCompBonus(mode) picks its kind. All four bounds
        // stay 0 for MODE_NONE or an unlisted mode, so those modes never win here.
        LocalData.BONUS_TYPE result = LocalData.BONUS_TYPE.BONUS_NONE;
        int hitBorderNone = 0;
        int hitBorderReplay = 0;
        int hitBorderBell = 0;
        int hitBorderSuika = 0;

        //ゾーンにおける小役成立時のボーナス確率（ボーナスを成立させない）小役の未成立処理及びハズレ処理も含む.
        switch (currentMode)
        {
            // REPLAY (15%) and SUIKA (67%) are the same in every mode, and NONE is 0 everywhere;
            // only BELL changes, at 25, 30, 40 and 50 percent for A to D.
            case LocalData.MODE.MODE_A:
                hitBorderNone = 0;
                hitBorderReplay = 15;
                hitBorderBell = 25;
                hitBorderSuika = 67;
                break;
            case LocalData.MODE.MODE_B:
                hitBorderNone = 0;
                hitBorderReplay = 15;
                hitBorderBell = 30;
                hitBorderSuika = 67;
                break;
            case LocalData.MODE.MODE_C:
                hitBorderNone = 0;
                hitBorderReplay = 15;
                hitBorderBell = 40;
                hitBorderSuika = 67;
                break;
            case LocalData.MODE.MODE_D:
                hitBorderNone = 0;
                hitBorderReplay = 15;
                hitBorderBell = UNDER_32_RANGE;
                hitBorderSuika = 67;
                break;
            default:
                break;
        }

        int borderRate = 0;

        // A small role outside the four listed leaves borderRate at 0 and so never wins.
        switch (resultKoyaku)
        {
            case LocalData.KOYAKU.NONE:
                borderRate = hitBorderNone;
                break;
            case LocalData.KOYAKU.REPLAY:
                borderRate = hitBorderReplay;
                break;
            case LocalData.KOYAKU.BELL:
                borderRate = hitBorderBell;
                break;
            case LocalData.KOYAKU.SUIKA:
                borderRate = hitBorderSuika;
                break;
            default:
                break;
        }

        // The draw is 0..99, so the strict test wins on borderRate values out of 100. For example,
        // BELL in MODE_C with 40 wins for draws 0..39, and a rate of 0 can never win.
        if (borderRate > Random.Range(0,100))
        {
            result = lotCompBonus(currentMode);
        }

        return result;
    }

    /// <summary>
    /// コンプボーナス成否判定.
    /// </summary>
    /// <param name="currentMode">現在のゾーン</param>
    public LocalData.BONUS_TYPE lotCompBonus(LocalData.MODE mode)
    {
        // Picks REG, N_BIG or S_BIG from one draw in 0..999, split by the mode's cumulative
        // bounds; no path returns BONUS_NONE.
        LocalData.BONUS_TYPE result = LocalData.BONUS_TYPE.BONUS_REG;

        int pool = 1000;
        int hitBorder_NONE = 0;
        int hitBorder_REG = 0;
        int hitBorder_N_BIG = 0;
        int hitBorder_S_BIG = 0;

        // The REG/N_BIG/S_BIG split per mode is 50/40/10 percent for MODE_NONE and A, 45/40/15 for
        // B, 35/35/30 for C and 10/45/45 for D. With an unlisted mode both bounds stay 0 and every
        // draw lands in the S_BIG range.
        switch (mode)
        {
            case LocalData.MODE.MODE_NONE:
            case LocalData.MODE.MODE_A:
                hitBorder_REG = 500;
                hitBorder_N_BIG = hitBorder_REG + 400;
                break;
            case LocalData.MODE.MODE_B:
                hitBorder_REG = 450;
                hitBorder_N_BIG = hitBorder_REG + 400;
                break;
            case LocalData.MODE.MODE_C:
                hitBorder_REG = 350;
                hitBorder_N_BIG = hitBorder_REG + 350;
                break;
            case LocalData.MODE.MODE_D:
                hitBorder_REG = 100;
                hitBorder_N_BIG = hitBorder_REG + 450;
                break;
            default:
                break;
        }

        // S_BIG takes everything from the N_BIG bound up to the pool size; for example, in MODE_B
        // draws 850..999 give S_BIG.
        hitBorder_S_BIG = pool;
        int rand = 0;
        // Random.Range(3, 6) is evaluated again at each loop test, so the loop runs between three
        // and five times. Only the last draw is kept, and the earlier draws just advance Unity's
        // random sequence, leaving the kept value uniform over 0..999.
        for (int i = 0; i < Random.Range(3, 6); i++)//テンパイ画面3～5回表示後に抽選
        {
            rand = Random.Range(0, pool);
        }


        if (rand < hitBorder_REG)
        {
            result = LocalData.BONUS_TYPE.BONUS_REG;
        }
        else if (rand >= hitBorder_REG && rand < hitBorder_N_BIG)
        {
            result = LocalData.BONUS_TYPE.BONUS_N_BIG;
        }
        else if (rand >= hitBorder_N_BIG && rand < hitBorder_S_BIG)
        {
            result = LocalData.BONUS_TYPE.BONUS_S_BIG;
        }
        else
        {
            //ハズレ時は仮でn-BIG成立とする
            result = LocalData.BONUS_TYPE.BONUS_N_BIG;
        }
        return result;
    }
    /// <summary>
    /// 成立抽選後処理.
    /// </summary>
    /// <param name="compBonus">抽選結果（成立ボーナス）の成立種別</param>
    public LocalData.PEKA_PATERN lotPekaPatern(LocalData.BONUS_TYPE compBonus, LocalData.SETTEI settei)
    {
        // Only S_BIG can get a special pattern; every other bonus, including BONUS_NONE, returns
        // NORMAL without drawing.
        LocalData.PEKA_PATERN result = LocalData.PEKA_PATERN.NORMAL;

        //Sビッグは特殊演出抽選
        if (compBonus == LocalData.BONUS_TYPE.BONUS_S_BIG)
        {
            // One draw in 0..99 serves both checks below.
            int rand = Random.Range(0, 100);

            // Compares the setting's integer value, so the outcome follows the enum's numbering:
            // when that value is 5 or more, draws 0..4 (5%) give RED.
            if((int)settei >= 5)
            {
                if(rand < 5)
                {
                    result = LocalData.PEKA_PATERN.RED;
                }
            }

            // Runs after the RED check and overwrites it: at SETTEI_6, draws 0..2 become RAINBOW
            // whatever the earlier step chose.
            if (settei == LocalData.SETTEI.SETTEI_6)
            {
                if (rand < 3)
                {
                    result = LocalData.PEKA_PATERN.RAINBOW;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// プッシュボタンエフェクト抽選.
    /// </summary>
    /// <param name="currentMode">現在の状態</param>
    /// <param name="presageCount">前兆カウント</param>
    /// <param name="presageMode">前兆モード</param>
    /// <param name="compBonus">成立ボーナス</param>
    /// <param name="resultKoyaku">成立小役</param>
    public LocalData.PUSH_EFFECT_PATERN lotPushButtonEffectPatern(
        LocalData.MODE currentMode, int presageCount, LocalData.PRESAGE_MODE presageMode, LocalData.BONUS_TYPE compBonus, LocalData.KOYAKU resultKoyaku)
    {
        // One draw in 0..99 picks between a matching effect (koyakuEqual true, the colour of the
        // actual small role), a mismatching one (a different colour) or NONE. When a bonus is won
        // but the presage mode is neither A nor B, the result stays NONE.
        LocalData.PUSH_EFFECT_PATERN result = LocalData.PUSH_EFFECT_PATERN.NONE;
        int rand = UnityEngine.Random.Range(0, 100);


        // Without a bonus, only matching effects are drawn: 5% when no small role was won and 35%
        // otherwise.
        if (compBonus == LocalData.BONUS_TYPE.BONUS_NONE)
        {
            if(resultKoyaku == LocalData.KOYAKU.NONE)
            {
                if (rand < 5)
                {
                    result = lotPushEffect(LocalData.KOYAKU.NONE, true);
                }
            }
            else
            {
                if (rand < 35)
                {
                    result = lotPushEffect(resultKoyaku, true);
                }
            }
        }
        else if (presageMode == LocalData.PRESAGE_MODE.A)
        {
            // Presage A favours matching effects. With no small role, 0..14 match and 15..19
            // mismatch; with a small role, 0..39 match and 40..49 mismatch, the upper bound being
            // UNDER_32_RANGE (50).
            if (resultKoyaku == LocalData.KOYAKU.NONE)
            {
                if(rand < 15)
                {
                    result = lotPushEffect(resultKoyaku, true);
                }
                else if(rand >= 15 && rand < 20)
                {
                    result = lotPushEffect(resultKoyaku, false);
                }
            }
            else
            {
                if (rand < 40)
                {
                    result = lotPushEffect(resultKoyaku, true);
                }
                else if (rand >= 40 && rand < UNDER_32_RANGE)
                {
                    result = lotPushEffect(resultKoyaku, false);
                }
            }
            
            
        }
        else if (presageMode == LocalData.PRESAGE_MODE.B)
        {
            // Presage B favours mismatching effects. With no small role, 0..4 match and 5..49
            // mismatch; with a small role, 0..14 match and 15..79 mismatch, so 65% of draws show a
            // colour that does not fit the role.
            if (resultKoyaku == LocalData.KOYAKU.NONE)
            {
                if (rand < 5)
                {
                    result = lotPushEffect(resultKoyaku, true);
                }
                else if (rand >= 5 && rand < UNDER_32_RANGE)
                {
                    result = lotPushEffect(resultKoyaku, false);
                }
            }
            else
            {
                if (rand < 15)
                {
                    result = lotPushEffect(resultKoyaku, true);
                }
                else if (rand >= 15 && rand < 80)
                {
                    result = lotPushEffect(resultKoyaku, false);
                }
            }
        }


        return result;
    }


    public bool judgeBonusDirectHit(int remainingZoneCount, int presageCount, bool isZoneHit)
    {
        // Decides a direct bonus hit from the presage count when the zone was hit, or by a plain
        // 500-in-1000 (50%) draw otherwise.
        bool result = false;

        // In the zone-hit branch, a presage count of 0 always hits, and any other count below 7,
        // negatives included, hits on 360 of 1000 draws (36%). A count of 7 or more never hits.
        if (isZoneHit)
        {
            //ゾーン中にBIGになる確率は、
            //最終前兆が優先対象となる

            //ゾーン残り0は直撃
            if (presageCount == 0)
            {
                result = true;
            }
            else if (presageCount < 7)
            {
                if (Random.Range(0, 1000) < 360)
                {
                    result = true;
                }
            }
        }
        else
        {
            //ゾーン中にBIGにならない場合は、ここで判定
            if (Random.Range(0, 1000) < 500)
            {
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// エフェクト抽選処理
    /// </summary>
    /// <param name="resultKoyaku"></param>
    /// <param name="koyakuEqual"></param>
    /// <returns></returns>
    private LocalData.PUSH_EFFECT_PATERN lotPushEffect(LocalData.KOYAKU resultKoyaku, bool koyakuEqual)
    {
        // With koyakuEqual true, the colour names the small role: WHITE for NONE, BLUE for REPLAY,
        // YELLOW for BELL and GREEN for SUIKA. Any other small role falls to default and returns
        // NONE.
        LocalData.PUSH_EFFECT_PATERN result = LocalData.PUSH_EFFECT_PATERN.NONE;

        if (koyakuEqual)
        {
            switch (resultKoyaku)
            {
                case LocalData.KOYAKU.NONE:
                    result = LocalData.PUSH_EFFECT_PATERN.WHITE;//ハズレ
                    break;
                case LocalData.KOYAKU.REPLAY:
                    result = LocalData.PUSH_EFFECT_PATERN.BLUE;
                    break;
                case LocalData.KOYAKU.BELL:
                    result = LocalData.PUSH_EFFECT_PATERN.YELLOW;
                    break;
                case LocalData.KOYAKU.SUIKA:
                    result = LocalData.PUSH_EFFECT_PATERN.GREEN;
                    break;
                default:
                    break;
            }
        }
        else
        {
            // With koyakuEqual false, one of four colours is drawn at 25% each. The role's own
            // matching colour is always excluded and RED is included, which the matching path
            // never uses; for example, BELL gives WHITE, BLUE, GREEN or RED.
            switch (resultKoyaku)
            {
                case LocalData.KOYAKU.NONE:
                    switch (UnityEngine.Random.Range(0, 4))
                    {
                        case 0:
                            result = LocalData.PUSH_EFFECT_PATERN.BLUE;
                            break;
                        case 1:
                            result = LocalData.PUSH_EFFECT_PATERN.YELLOW;
                            break;
                        case 2:
                            result = LocalData.PUSH_EFFECT_PATERN.GREEN;
                            break;
                        case 3:
                            result = LocalData.PUSH_EFFECT_PATERN.RED;
                            break;
                        default:
                            break;
                    }
                    break;
                case LocalData.KOYAKU.REPLAY:
                    switch (UnityEngine.Random.Range(0, 4))
                    {
                        case 0:
                            result = LocalData.PUSH_EFFECT_PATERN.WHITE;
                            break;
                        case 1:
                            result = LocalData.PUSH_EFFECT_PATERN.YELLOW;
                            break;
                        case 2:
                            result = LocalData.PUSH_EFFECT_PATERN.GREEN;
                            break;
                        case 3:
                            result = LocalData.PUSH_EFFECT_PATERN.RED;
                            break;
                        default:
                            break;
                    }
                    break;
                case LocalData.KOYAKU.BELL:
                    switch (UnityEngine.Random.Range(0, 4))
                    {
                        case 0:
                            result = LocalData.PUSH_EFFECT_PATERN.WHITE;
                            break;
                        case 1:
                            result = LocalData.PUSH_EFFECT_PATERN.BLUE;
                            break;
                        case 2:
                            result = LocalData.PUSH_EFFECT_PATERN.GREEN;
                            break;
                        case 3:
                            result = LocalData.PUSH_EFFECT_PATERN.RED;
                            break;
                        default:
                            break;
                    }
                    break;
                case LocalData.KOYAKU.SUIKA:
                    switch (UnityEngine.Random.Range(0, 4))
                    {
                        case 0:
                            result = LocalData.PUSH_EFFECT_PATERN.WHITE;
                            break;
                        case 1:
                            result = LocalData.PUSH_EFFECT_PATERN.BLUE;
                            break;
                        case 2:
                            result = LocalData.PUSH_EFFECT_PATERN.YELLOW;
                            break;
                        case 3:
                            result = LocalData.PUSH_EFFECT_PATERN.RED;
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        return result;
    }

    public LocalData.COMP_BONUS getCompBonus(LocalData.KOYAKU resultKoyaku)
    {
        // Maps the three bonus small roles to their COMP_BONUS counterparts; any other KOYAKU
        // value gives COMP_BONUS.NONE.
        LocalData.COMP_BONUS result = LocalData.COMP_BONUS.NONE;

        if (resultKoyaku == LocalData.KOYAKU.BONUS_REG)
        {
            result = LocalData.COMP_BONUS.REG;
        }
        else if (resultKoyaku == LocalData.KOYAKU.BONUS_N_BIG)
        {
            result = LocalData.COMP_BONUS.N_BIG;
        }
        else if (resultKoyaku == LocalData.KOYAKU.BONUS_S_BIG)
        {
            result = LocalData.COMP_BONUS.S_BIG;
        }

        return result;
    }

    public LocalData.KOYAKU getResult(LocalData.COMP_BONUS compBonus)
    {
        // Inverse of getCompBonus for REG, N_BIG and S_BIG, so a round trip through both returns
        // the same bonus; any other COMP_BONUS value gives KOYAKU.NONE.
        LocalData.KOYAKU result = LocalData.KOYAKU.NONE;

        if (compBonus == LocalData.COMP_BONUS.REG)
        {
            result = LocalData.KOYAKU.BONUS_REG;
        }
        else if (compBonus == LocalData.COMP_BONUS.N_BIG)
        {
            result = LocalData.KOYAKU.BONUS_N_BIG;
        }
        else if (compBonus == LocalData.COMP_BONUS.S_BIG)
        {
            result = LocalData.KOYAKU.BONUS_S_BIG;
        }

        return result;
    }

    /// <summary>
    /// ゾーン中の図柄ヒット時の残ゾーンガメ数抽選（最大7G）
    /// </summary>
    /// <param name="remainingZoneCount">ゾーン残りゲーム数</param>
    /// <returns>直撃ゲーム数</returns>
    public int lotZentyoGameCountZoneHit(int remainingZoneCount)
    {
        // Draws a countdown length of 0 to 7 games from 0..999 and then clamps it to the games
        // left in the zone.
        int result = 0;

        int pool = 1000;
        int rand = Random.Range(0, pool);

        //鬼レプランプジャック
        int ExtraHit = 60;
        // The cumulative bounds come to 360, 660, 960, 964, 967, 970 and 1000. Draws 0..59 give 0
        // (6%); 60..359, 360..659 and 660..959 give 1, 2 and 3 (30% each). Draws 960..963 give 4,
        // 964..966 give 5, 967..969 give 6, and 970..999 give 7 (3%).
        int zen0Border = 300 + ExtraHit;
        int zen1Border = 300 + zen0Border;
        int zen2Border = 300 + zen1Border;
        int zen3Border = 4 + zen2Border;
        int zen4Border = 3 + zen3Border;
        int zen5Border = 3 + zen4Border;
        int zen6Border = 30 + zen5Border;

        if (rand < ExtraHit)
        {
            result = 0;
        }
        else if (rand >= ExtraHit && rand < zen0Border)
        {
            result = 1;
        }
        else if (rand >= zen0Border && rand < zen1Border)
        {
            result = 2;
        }
        else if (rand >= zen1Border && rand < zen2Border)
        {
            result = 3;
        }
        else if (rand >= zen2Border && rand < zen3Border)
        {
            result = 4;
        }
        else if (rand >= zen3Border && rand < zen4Border)
        {
            result = 5;
        }
        else if (rand >= zen4Border && rand < zen5Border)
        {
            result = 6;
        }
        else if (rand >= zen5Border && rand < zen6Border)
        {
            result = 7;
        }
        else
        {
            //ハズレ時は直撃の可能性を排除する為、結果を返す.
            result = 0;
        }

        // Clamps only from above: with 2 games left, a drawn 3 becomes 2, while a negative
        // remaining count is passed through as the result.
        if (result > remainingZoneCount)
        {
            result = remainingZoneCount;
        }

        return result;
    }

    public int lotZentyoGameCountKoyakuHit(int remainingZoneCount)
    {
        // Bounds 100, 400, 700 and 1000 split the draw into 0 games (0..99, 10%) and 1, 2 or 3
        // games (30% each). Since the last bound equals the pool, the starting value 1 is always
        // overwritten; the result is then clamped to the games left, as in the zone-hit variant.
        int result = 1;

        int pool = 1000;
        int rand = Random.Range(0, pool);

        int zen0Border = 100;
        int zen1Border = 300 + zen0Border;
        int zen2Border = 300 + zen1Border;
        int zen3Border = 300 + zen2Border;

        if (rand < zen0Border)
        {
            result = 0;
        }
        else if (rand >= zen0Border && rand < zen1Border)
        {
            result = 1;
        }
        else if (rand >= zen1Border && rand < zen2Border)
        {
            result = 2;
        }
        else if (rand >= zen2Border && rand < zen3Border)
        {
            result = 3;
        }

        if (result > remainingZoneCount)
        {
            result = remainingZoneCount;
        }

        return result;
    }



    /// <summary>
    ///　確定演出抽選.
    /// </summary>
    public LocalData.BONUS_REACH lotBonusReach()
    {
        // Draws 0..200 (201 values, 20.1%) lead to a reach. A second draw in 0..99 then splits it
        // evenly, below 50 giving W7_REACH and otherwise R7_REACH, about 10.05% each overall.
        LocalData.BONUS_REACH result = LocalData.BONUS_REACH.NONE;

        int pool = 1000;

        int rand = UnityEngine.Random.Range(0, pool);

        if (rand > 200)
        {
            result = LocalData.BONUS_REACH.NONE;
        }
        else
        {
            if(UnityEngine.Random.Range(0, 100) < UNDER_32_RANGE)
            {
                result = LocalData.BONUS_REACH.W7_REACH;//白7パターン
            }
            else
            {
                result = LocalData.BONUS_REACH.R7_REACH;//赤7パターン
            }
        }
        return result;
    }
}
