/*
 * Runs a timed fishing catch fight on three gauges: fish stamina, line tension and line length,
 * each clamped to 0 and a maximum that InitFight sets to 100. SetProperties reads the equipment
 * stats and calls SetDifficultySettings, which turns each stat into a 0..1 factor and blends hard
 * and easy tuning values with it. InitFight resets the gauges and StartFight marks the fight
 * running. Tick applies per-second drift each frame, while Pull and SuperPull apply one-off
 * changes and start a cooldown. Each of these goes through CheckEnd, which stops the fight and
 * raises OnFightOver when a gauge reaches a limit.
 */
using UnityEngine;

namespace Briletec
{
    public class CatchFight : MonoBehaviour
    {
        /// <summary>
        /// The argument is false for InitFight and frame updates from Tick, and true after Pull and
        /// SuperPull.
        /// </summary>
        public event System.Action<bool> OnValuesUpdated;
        /// <summary>
        /// Raised by End with the reason CheckEnd chose.
        /// </summary>
        public event System.Action<CatchFightResult> OnFightOver;

        public bool IsRunning { get; private set; }
        public CatchFightResult LastFightResult { get; private set; }
        public float FightDifficulty { get; private set; }
        /// <summary>
        /// Only has an effect together with a low FightDifficulty; see isImpossible in
        /// SetDifficultySettings.
        /// </summary>
        public bool IsImpossibleWhenHard { get; private set; }

        /// <summary>
        /// LastHitPower is the stat-based stamina change of the last pull, LastTotalHitPower
        /// includes any critical bonus, and LastCriticalHitPower is the difference between them.
        /// Values are usually negative because they lower stamina.
        /// </summary>
        public float LastHitPower { get; private set; }
        public float LastCriticalHitPower { get; private set; }
        public float LastTotalHitPower { get; private set; }

        public int HitCountMiss { get; private set; }
        public int HitCountMedium { get; private set; }
        public int HitCountPerfect { get; private set; }

        /// <summary>
        /// When set, CheckEnd caps tension and length at 99% of their maximum, so the fight can
        /// only end in success.
        /// </summary>
        public bool IsAlwaysWin { get; private set; }

        [Header("Fight settings")]
        [SerializeField] private float statToFFFExtremeRatio = 1.5f;
        /// <summary>
        /// Each ...Easy / ...Hard pair is blended by SetDifficultySettings: a factor of 1 (stat at
        /// or above the top of the window) gives the Easy value, and 0 gives the Hard one.
        /// </summary>
        [SerializeField] private float fishStaminaMediumEasy = -15f;
        [SerializeField] private float fishStaminaPerfectEasy = -45f;
        [SerializeField] private float fishStaminaMediumHard = -15f;
        [SerializeField] private float fishStaminaPerfectHard = -45f;
        [SerializeField] private float innerAreaEasy = 45f;
        [SerializeField] private float innerAreaHard = 15f;
        [SerializeField] private float needleAngleTensionEasy = 1.1f;
        [SerializeField] private float needleAngleTensionHard = 1.5f;
        [SerializeField] private float needleTimeTensionIncreaseIntensityEasy = 0.0005f;
        [SerializeField] private float needleTimeTensionIncreaseIntensityHard = 0.0001f;

        [Header("Times and durations")]
        [SerializeField]
        private float fightDuration;

        [Header("Start Values")]
        [SerializeField]
        private float attack;

        [SerializeField]
        private float speed;

        [SerializeField]
        private float strength;

        /// <summary>
        /// Reference value that the stats are compared against in SetDifficultySettings.
        /// </summary>
        [SerializeField]
        private float FFF;

        [SerializeField]
        private float critChance;

        [SerializeField]
        private float critPower;

        /// <summary>
        /// Only feeds FightDifficulty. The per-gauge values use the individual stats instead.
        /// </summary>
        [SerializeField]
        private float powerLevel;

        [Header("Strength parameters")]
        [SerializeField] private float lineTensionPerSecondEasy = -10f;
        [SerializeField] private float lineTensionPerSecondHard = -5f;
        [SerializeField] private float lineTensionMissEasy = 35f;
        [SerializeField] private float lineTensionMediumEasy = 25f;
        [SerializeField] private float lineTensionPerfectEasy = 10f;
        [SerializeField] private float lineTensionMissHard = 45f;
        [SerializeField] private float lineTensionMediumHard = 35f;
        [SerializeField] private float lineTensionPerfectHard = 25f;
        [SerializeField] private float outerAreaEasy = 120f;
        [SerializeField] private float outerAreaHard = 90f;
        [SerializeField] private float needleAngleEasy = 15f;
        [SerializeField] private float needleAngleHard = 45f;

        [Header("Speed parameters")]
        [SerializeField] private float lineLengthPerSecondEasy = 5f;
        [SerializeField] private float lineLengthPerSecondHard = 10f;
        [SerializeField] private float lineLengthMissEasy = 15f;
        [SerializeField] private float lineLengthMediumEasy = -15f;
        [SerializeField] private float lineLengthPerfectEasy = -30f;
        [SerializeField] private float lineLengthMissHard = 25f;
        [SerializeField] private float lineLengthMediumHard = -10f;
        [SerializeField] private float lineLengthPerfectHard = -25f;
        [SerializeField] private float rotationSpeedEasy = 180f;
        [SerializeField] private float rotationSpeedHard = 270f;
        [SerializeField] private float needleTimeEasy = 1f;
        [SerializeField] private float needleTimeHard = 0.25f;

        /// <summary>
        /// Per-stat 0..1 factors: attack drives stamina values, strength drives tension values, and
        /// speed drives length values.
        /// </summary>
        private float fightDifficultyAttack;
        private float fightDifficultyStrength;
        private float fightDifficultySpeed;

        /// <summary>
        /// Derived values that SetDifficultySettings rewrites each time it runs.
        /// </summary>
        private float staminaPerSecond;
        private float lineTensionPerSecond;
        private float lineLengthPerSecond;
        private float fishStaminaMiss;
        private float fishStaminaMedium;
        private float fishStaminaPerfect;
        private float lineTensionMiss;
        private float lineTensionMedium;
        private float lineTensionPerfect;
        private float lineLengthMiss;
        private float lineLengthMedium;
        private float lineLengthPerfect;

        private float outerArea;
        private float innerArea;

        private float rotationSpeed;

        [SerializeField]
        private float needleShakeAngle;

        [SerializeField]
        private float needleShakeAngleMaxTensionFactor;

        [SerializeField]
        private float needleShakeTime;

        [SerializeField]
        private float needleTimeTensionIncreaseIntensity;

        [Header("Current values")]
        [SerializeField]
        private float currentLineTension;
        [SerializeField]
        private float currentLineLength;
        [SerializeField]
        private float currentFishStamina;
        [SerializeField]
        private float currentNeedleShakeAngle;
        [SerializeField]
        private float currentNeedleShakeTime;

        /// <summary>
        /// These stay 0 until InitFight runs, so the clamping setters force every gauge to 0 before
        /// then.
        /// </summary>
        private float maxLineTension;
        private float maxLineLength;
        private float maxFishStamina;

        [SerializeField]
        private float currentRotationSpeed;

        [Header("Attack parameters")]
        [SerializeField] private float fishStaminaPerSecondEasy;
        [SerializeField] private float fishStaminaPerSecondHard;
        [SerializeField] private float fishStaminaMissEasy;
        [SerializeField] private float fishStaminaMissHard;
        /// <summary>
        /// Seconds left until the next pull is allowed. Tick counts it down to 0.
        /// </summary>
        private float pullCooldownCounter;
        private float pullCooldown = 1f;

        private bool isImpossible;

        /// <summary>
        /// Must run before a fight because the derived tuning values only exist after
        /// SetDifficultySettings has run.
        /// </summary>
        public void SetProperties(EquipmentSetStatsVO equipmentSetStats, float fff, float pullCooldown, bool isImpossibleWhenHard, bool isAlwaysWin)
        {
            attack = equipmentSetStats.GetEquipmentStatValue(EquipmentStatEnum.Attack);
            speed = equipmentSetStats.GetEquipmentStatValue(EquipmentStatEnum.Speed);
            strength = equipmentSetStats.GetEquipmentStatValue(EquipmentStatEnum.Strength);
            critChance = equipmentSetStats.GetEquipmentStatValue(EquipmentStatEnum.CritChance);
            // Turns a percentage into a multiplier, so a stat of 150 becomes 1.5.
            critPower = equipmentSetStats.GetEquipmentStatValue(EquipmentStatEnum.CritPower) / 100f;
            powerLevel = equipmentSetStats.GetEquipmentPowerLevel();

            FFF = fff;
            this.pullCooldown = pullCooldown;
            IsImpossibleWhenHard = isImpossibleWhenHard;
            IsAlwaysWin = isAlwaysWin;

            SetDifficultySettings();
        }

        /// <summary>
        /// Resets counters and gauges for a new fight without touching the difficulty values.
        /// </summary>
        public void InitFight(float startStaminaFactor)
        {
            HitCountMiss = 0;
            HitCountMedium = 0;
            HitCountPerfect = 0;

            maxLineTension = 100f;
            currentLineTension = 0f;

            maxLineLength = 100f;
            // Line length starts at 66 of 100, so reeling in 66 units wins and paying out 34
            // loses.
            currentLineLength = maxLineLength * 0.66f;

            maxFishStamina = 100f;
            // Assigned to the field directly, so the clamping setter is bypassed. A factor of 0.8
            // gives 80 stamina.
            currentFishStamina = maxFishStamina * startStaminaFactor;

            fightDuration = 0f;

            pullCooldownCounter = 0f;

            LastHitPower = 0f;
            LastCriticalHitPower = 0f;
            LastTotalHitPower = 0f;
            OnValuesUpdated.NullSafeInvoke(false);
        }

        /// <summary>
        /// Only marks the fight as running. The gauges must already have been set by InitFight.
        /// </summary>
        public void StartFight(float gameplayModelFishStartHpFactor)
        {
            IsRunning = true;
        }

        public void SetDifficultySettings()
        {
            float minPowerLevel = FFF / statToFFFExtremeRatio;
            float maxPowerLevel = FFF * statToFFFExtremeRatio;
            // Example: with the window 66.7..150, a power level of 120 gives (120 - 66.7) / 83.3 ≈
            // 0.64. Anything outside the window clamps to 0 or 1.
            FightDifficulty = Mathf.Clamp01((powerLevel - minPowerLevel) / (maxPowerLevel - minPowerLevel));

            fightDifficultyAttack = Mathf.Clamp01((attack - minPowerLevel) / (maxPowerLevel - minPowerLevel));
            staminaPerSecond = Mathf.Lerp(fishStaminaPerSecondHard, fishStaminaPerSecondEasy, fightDifficultyAttack);
            fishStaminaMiss = Mathf.Lerp(fishStaminaMissHard, fishStaminaMissEasy, fightDifficultyAttack);
            fishStaminaMedium = Mathf.Lerp(fishStaminaMediumHard, fishStaminaMediumEasy, fightDifficultyAttack);
            fishStaminaPerfect = Mathf.Lerp(fishStaminaPerfectHard, fishStaminaPerfectEasy, fightDifficultyAttack);
            innerArea = Mathf.Lerp(innerAreaHard, innerAreaEasy, fightDifficultyAttack);
            // Higher attack reduces how much the needle shake angle grows with tension.
            needleShakeAngleMaxTensionFactor = Mathf.Lerp(needleAngleTensionHard, needleAngleTensionEasy, fightDifficultyAttack);
            needleTimeTensionIncreaseIntensity = Mathf.Lerp(needleTimeTensionIncreaseIntensityHard, needleTimeTensionIncreaseIntensityEasy, fightDifficultyAttack);

            fightDifficultyStrength = Mathf.Clamp01((strength - minPowerLevel) / (maxPowerLevel - minPowerLevel));
            lineTensionPerSecond = Mathf.Lerp(lineTensionPerSecondHard, lineTensionPerSecondEasy, fightDifficultyStrength);
            lineTensionMiss = Mathf.Lerp(lineTensionMissHard, lineTensionMissEasy, fightDifficultyStrength);
            lineTensionMedium = Mathf.Lerp(lineTensionMediumHard, lineTensionMediumEasy, fightDifficultyStrength);
            lineTensionPerfect = Mathf.Lerp(lineTensionPerfectHard, lineTensionPerfectEasy, fightDifficultyStrength);
            outerArea = Mathf.Lerp(outerAreaHard, outerAreaEasy, fightDifficultyStrength);
            // Higher strength narrows the base needle shake angle from 45 toward 15 degrees with
            // the defaults.
            needleShakeAngle = Mathf.Lerp(needleAngleHard, needleAngleEasy, fightDifficultyStrength);

            fightDifficultySpeed = Mathf.Clamp01((speed - minPowerLevel) / (maxPowerLevel - minPowerLevel));
            lineLengthPerSecond = Mathf.Lerp(lineLengthPerSecondHard, lineLengthPerSecondEasy, fightDifficultySpeed);
            lineLengthMiss = Mathf.Lerp(lineLengthMissHard, lineLengthMissEasy, fightDifficultySpeed);
            lineLengthMedium = Mathf.Lerp(lineLengthMediumHard, lineLengthMediumEasy, fightDifficultySpeed);
            lineLengthPerfect = Mathf.Lerp(lineLengthPerfectHard, lineLengthPerfectEasy, fightDifficultySpeed);
            rotationSpeed = Mathf.Lerp(rotationSpeedHard, rotationSpeedEasy, fightDifficultySpeed);
            // Copied so that readers of CurrentRotationSpeed see the new value before the first
            // Tick.
            currentRotationSpeed = rotationSpeed;
            needleShakeTime = Mathf.Lerp(needleTimeHard, needleTimeEasy, fightDifficultySpeed);

            // For weak gear in a fight flagged impossible-when-hard, perfect hits are downgraded
            // to medium results for stamina, tension and length.
            isImpossible = FightDifficulty <= BalancingValues.IMPOSSIBLE_WHEN_HARD_DIFFICULTY && IsImpossibleWhenHard;
            if (isImpossible)
            {
                fishStaminaPerfect = fishStaminaMedium;
                lineTensionPerfect = lineTensionMedium;
                lineLengthPerfect = lineLengthMedium;
            }
        }

        public void Pause()
        {
            IsRunning = false;
        }

        public void Resume()
        {
            IsRunning = true;
        }

        public void Tick()
        {
            if (!IsRunning)
            {
                return;
            }

            // Duration and cooldown advance even during a cooldown. The gauges below do not,
            // because the method returns first while a pull is pending.
            fightDuration += Time.deltaTime;
            pullCooldownCounter = Mathf.Max(0, pullCooldownCounter - Time.deltaTime);

            if (!IsPullPossible)
            {
                return;
            }

            // A value of 0..1, because tension is clamped to its maximum.
            float tensionFactor = CurrentLineTension / MaxLineTension;
            // Example: at half tension with a max factor of 1.5, the shake angle is
            // needleShakeAngle * 1.25.
            currentNeedleShakeAngle = needleShakeAngle * Mathf.Lerp(1f, needleShakeAngleMaxTensionFactor, tensionFactor);
            currentNeedleShakeTime = needleShakeTime * NeedleShakeTimeFactor(tensionFactor);
            currentRotationSpeed = rotationSpeed;

            // Both amplifiers are fixed at 1 here, so the drift per second equals the configured
            // rates.
            float tensionFactorAmplifier = 1f;
            float lineLengthFactorAmplifier = 1f;

            // Each drift is scaled by frame time, and the setters clamp each gauge to its range.
            CurrentFishStamina += staminaPerSecond * Time.deltaTime;
            CurrentLineTension += lineTensionPerSecond * tensionFactorAmplifier * Time.deltaTime;
            CurrentLineLength += lineLengthPerSecond * lineLengthFactorAmplifier * Time.deltaTime;

            OnValuesUpdated.NullSafeInvoke(false);

            // Drift alone can end the fight, for example when line length reaches its maximum.
            CheckEnd();
        }

        /// <summary>
        /// Shortens the shake time as tension rises. It returns 1 at zero tension. Example: a
        /// factor of 0.5 and intensity 0.0005 give 1 / (1 + 2500 * 0.0005) = 1 / 2.25 ≈ 0.44.
        /// </summary>
        public float NeedleShakeTimeFactor(float tensionFactor)
        {
            return 1f / (1f + Mathf.Pow(tensionFactor * 100f, 2f) * needleTimeTensionIncreaseIntensity);
        }

        public bool IsPullPossible
        {
            get { return pullCooldownCounter <= 0; }
        }


        /// <summary>
        /// Ignored during the cooldown. Otherwise it applies the hit's stamina, tension and length
        /// changes, then restarts the cooldown.
        /// </summary>
        public void Pull(ReelHitResult reelHitResult)
        {
            if (!IsPullPossible)
            {
                return;
            }

            pullCooldownCounter = pullCooldown;

            // Only the stamina change is randomised by ±10%. Tension and length changes are exact.
            float randomFactor = Random.Range(0.9f, 1.1f);
            switch (reelHitResult)
            {
                case ReelHitResult.MISS:
                    HitCountMiss++;
                    LastHitPower = fishStaminaMiss * randomFactor;
                    LastTotalHitPower = fishStaminaMiss * randomFactor;
                    LastCriticalHitPower = 0;
                    CurrentFishStamina += LastTotalHitPower;
                    CurrentLineTension += lineTensionMiss;
                    CurrentLineLength += lineLengthMiss;
                    break;
                case ReelHitResult.MEDIUM:
                    HitCountMedium++;
                    LastHitPower = fishStaminaMedium * randomFactor;
                    LastTotalHitPower = fishStaminaMedium * randomFactor;
                    LastCriticalHitPower = 0;
                    CurrentFishStamina += LastTotalHitPower;
                    CurrentLineTension += lineTensionMedium;
                    CurrentLineLength += lineLengthMedium;
                    break;
                case ReelHitResult.FULL:
                    HitCountPerfect++;
                    LastHitPower = fishStaminaPerfect * randomFactor;
                    // A critical hit multiplies the stamina change by critPower, divides the
                    // tension added, and multiplies the reel-in. Example with the hard defaults
                    // and critPower 1.5: stamina changes by -67.5 (critical part -22.5), tension
                    // rises by 25 / 1.5 ≈ 16.7, and the line shortens by 37.5.
                    if (IsCriticalHit())
                    {
                        LastTotalHitPower = fishStaminaPerfect * randomFactor * critPower;
                        LastCriticalHitPower = LastTotalHitPower - LastHitPower;
                        CurrentFishStamina += LastTotalHitPower;
                        CurrentLineTension += lineTensionPerfect / critPower;
                        CurrentLineLength += lineLengthPerfect * critPower;
                    }
                    else
                    {
                        LastTotalHitPower = LastHitPower;
                        LastCriticalHitPower = 0;
                        CurrentFishStamina += LastHitPower;
                        CurrentLineTension += lineTensionPerfect;
                        CurrentLineLength += lineLengthPerfect;
                    }
                    break;
                default:
                    break;
            }

            // A medium or perfect hit that empties the stamina lands the fish at once by zeroing
            // the line length. CheckEnd still tests tension first, so a hit that also maxes
            // tension ends as LineTensionToHigh.
            if (reelHitResult != ReelHitResult.MISS)
            {
                if (CurrentFishStamina <= 0)
                {
                    CurrentLineLength = 0;
                }
            }

            OnValuesUpdated.NullSafeInvoke(true);

            CheckEnd();
        }

        /// <summary>
        /// Tells callers whether a medium (outer area) hit would push tension to its maximum.
        /// IsInnerHitDeadly does the same for a perfect hit.
        /// </summary>
        public bool IsOuterHitDeadly()
        {
            return CurrentLineTension + lineTensionMedium >= maxLineTension;
        }

        public bool IsInnerHitDeadly()
        {
            return CurrentLineTension + lineTensionPerfect >= maxLineTension;
        }

        /// <summary>
        /// Does not wait for the cooldown but restarts it. It removes a fixed share of maximum
        /// stamina and line length, and the share is scaled down in impossible fights.
        /// </summary>
        public void SuperPull()
        {
            pullCooldownCounter = pullCooldown;
            float staminaReduction = BalancingValues.BOOSTER_SUPER_PULL_STAMINA_REDUCTION;
            float lineLengthReduction = BalancingValues.BOOSTER_SUPER_PULL_LINE_LENGTH;

            if (isImpossible)
            {
                staminaReduction *= BalancingValues.IMPOSSIBLE_WHEN_HARD_BOOSTER_REDUCTION;
                lineLengthReduction *= BalancingValues.IMPOSSIBLE_WHEN_HARD_BOOSTER_REDUCTION;
            }

            float amount = maxFishStamina * -staminaReduction;
            // The setters clamp the result, so the reductions cannot push stamina or length below
            // 0.
            CurrentFishStamina = currentFishStamina + amount;
            CurrentLineLength = currentLineLength - maxLineLength * lineLengthReduction;

            LastHitPower = 0;
            // The whole booster amount is reported as critical power. LastTotalHitPower keeps its
            // previous value.
            LastCriticalHitPower = amount;
            OnValuesUpdated.NullSafeInvoke(true);
            CheckEnd();
        }

        private void RotationChanger()
        {
            // An integer in 0..99, so values below 75 flip the rotation direction 75% of the time.
            int rand = Random.Range(0, 100);
            if (rand < 75)
            {
                rotationSpeed *= -1;
            }
        }

        private bool IsCriticalHit()
        {
            // critChance is a percentage: 25 passes for 0..24, a 25% chance. Values of 100 or more
            // always crit, and 0 or less never do.
            return Random.Range(0, 100) < critChance;
        }

        /// <summary>
        /// Checks run in order, so tension overload wins over line length when both limits are hit
        /// by the same change.
        /// </summary>
        private void CheckEnd()
        {
            if (IsAlwaysWin)
            {
                CurrentLineTension = System.Math.Min(CurrentLineTension, maxLineTension * 0.99f);
                CurrentLineLength = System.Math.Min(CurrentLineLength, maxLineLength * 0.99f);
            }

            if (currentLineTension >= maxLineTension)
            {
                End(CatchFightResult.LineTensionToHigh);
            }
            else if (currentLineLength >= maxLineLength)
            {
                End(CatchFightResult.ToFarAway);
            }
            else if (currentLineLength <= 0)
            {
                End(CatchFightResult.Success);
            }
        }

        private void End(CatchFightResult fightResult)
        {
            // Stopping here makes Tick a no-op until Resume or StartFight sets IsRunning again.
            IsRunning = false;
            LastFightResult = fightResult;
            OnFightOver.NullSafeInvoke(fightResult);
        }


        public float CurrentFishStamina
        {
            get { return currentFishStamina; }
            // Every gauge setter clamps to 0..maximum, which lets CheckEnd compare against the
            // bounds with >= and <=.
            private set { currentFishStamina = Mathf.Clamp(value, 0f, maxFishStamina); }
        }

        public float MaxFishStamina
        {
            get { return maxFishStamina; }
        }

        public float CurrentLineTension
        {
            get { return currentLineTension; }
            private set { currentLineTension = Mathf.Clamp(value, 0f, maxLineTension); }
        }

        public float MaxLineTension
        {
            get { return maxLineTension; }
        }

        public float CurrentLineLength
        {
            get { return currentLineLength; }
            private set { currentLineLength = Mathf.Clamp(value, 0f, maxLineLength); }
        }

        public float MaxLineLength
        {
            get { return maxLineLength; }
        }

        public float OuterArea
        {
            get { return outerArea; }
        }

        public float InnerArea
        {
            get { return innerArea; }
        }

        public float CurrentRotationSpeed
        {
            get { return currentRotationSpeed; }
        }

        public float CurrentRotationRatio
        {
            get
            {
                // Maps the speed so that the easy speed gives 0 and the hard speed gives 1. With
                // the defaults, 225 gives 45 / 90 = 0.5, and a negative speed gives a negative
                // ratio.
                float startPoint = currentRotationSpeed - rotationSpeedEasy;
                float endPoint = rotationSpeedHard - rotationSpeedEasy;
                float ratio = startPoint / endPoint;
                return ratio;
            }
        }

        public float CurrentNeedleShakeAngle
        {
            get { return currentNeedleShakeAngle; }
        }

        public float CurrentNeedleShakeTime
        {
            get { return currentNeedleShakeTime; }
        }
    }
}
