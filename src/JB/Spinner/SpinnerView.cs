/*
 * Runs the paid spinner wheel. InitializeSpinner keys each option by its slice angle and fills in
 * the slice texts. TurnWheel checks the balance, picks a stop angle, raises spinCostConsumeSignal
 * and animates the coin counter. Update eases Circle to the stop angle over four seconds, then
 * calls GiveAwardByAngle. That call either grants a free re-spin or dispatches the landed option
 * on rewadsSignal. Init must run first because it creates the collections and both signals.
 */
using System.Collections;
using System.Collections.Generic;
using WelraVia.JB.Shop;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Spinner {
    public class SpinnerView : View {
        public Signal < SpinnerOption > rewadsSignal;
        public Signal < int > spinCostConsumeSignal;

        [SerializeField] int noOfSpinnerSlices;
        [SerializeField] AudioSource backgroundMusic;
        [SerializeField] UnityEngine.UI.Text spinCostText = null;
        [SerializeField] UnityEngine.UI.Text[] coinTextValues;
        [SerializeField] UnityEngine.UI.Image[] iconImages;
        [SerializeField] UnityEngine.UI.Button TurnButton;
        [SerializeField] UnityEngine.UI.Button TurnButton1;
        [SerializeField] UnityEngine.UI.Button closeButton;
        [SerializeField] GameObject TurnCostObject;
        [SerializeField] GameObject TurnCostObject1;
        [SerializeField] GameObject Circle;

        [SerializeField] UnityEngine.UI.Text currentCoinsText;
        int TurnCost;
        internal int CurrentCoinsAmount;
        List<int> coinValuesList;
        /// <summary>
        /// Keys are slice angles in degrees, zero or negative; lookups compare them by exact float
        /// equality with the landed angle.
        /// </summary>
        Dictionary<float, SpinnerOption> spinnerAnglesData;
        private bool _isStarted = false;
        private float[] _sectorsAngles;
        private float _finalAngle;
        private float _startAngle;
        private float _currentLerpRotationTime;
        bool isReSpin;
        List<string> innerSpinnerOptions;
        private const string RESPIN_TEXT = "Re Spin";
        short spinCount;
        int turnCostOriginal = 0;

        public void Init() {
            coinValuesList = new List < int >();
            spinnerAnglesData = new Dictionary < float, SpinnerOption >();
            innerSpinnerOptions = new List < string >();
            rewadsSignal = new Signal < SpinnerOption >();
            spinCostConsumeSignal = new Signal < int >();
            if (spinCount <= 0) {
                spinCostText.text = "SPIN";
            }

            TurnButton.gameObject.SetActive(true);
        }

        void ChangeSpinnerOptions(List < SpinnerOption > options) {
            for (int i = 0; i < options.Count; i++) {
                if (options[i].hasRespin) {
                    innerSpinnerOptions.Add(RESPIN_TEXT);
                }
                else {
                    innerSpinnerOptions.Add(options[i].itemValue);
                }
            }
        }

        public void InitializeSpinner(List < SpinnerOption > options) {
            spinnerAnglesData.Clear();
            // Integer division: 5 slices give 72 degrees each, with keys 0, -72, -144, -216 and
            // -288. An even count starts half a slice back, so 8 slices give -22.5, -67.5 and so
            // on. options needs at least noOfSpinnerSlices entries.
            var angle = 360 / noOfSpinnerSlices;
            float spinnerWheelAngle = noOfSpinnerSlices % 2 == 0? angle :angle;
            float currentAngle = noOfSpinnerSlices % 2 == 0 ? -spinnerWheelAngle / 2 : 0;
            for(int i=0;i<noOfSpinnerSlices;i++)
            {
                spinnerAnglesData.Add(currentAngle,options[i]);
                currentAngle -= spinnerWheelAngle;
            }
            SetSpinnerUI();
        }

        public void TurnWheel() {
            if (CurrentCoinsAmount >= TurnCost)
            {
                _currentLerpRotationTime = 0f;
                closeButton.interactable = false;
                _sectorsAngles = new float[] { 0, -72, -144, -216, -288 };

                int fullCircles = 12 * 360;

                float endPosition = _sectorsAngles[Random.Range(0, _sectorsAngles.Length)];




                // Twelve full turns plus the stop offset, negated, using one of the five stop
                // angles that match the keys for five slices. For endPosition -144 this gives
                // -(4320 - 144) = -4176, which Update later reduces to -216.
                _finalAngle = -(fullCircles + endPosition);
                _isStarted = true;
                // The mediator's listener deducts the cost and sets CurrentCoinsAmount from the
                // player's balance; UpdateCoinsAmount adds TurnCost back so it can animate from
                // the old balance.
                spinCostConsumeSignal.Dispatch(TurnCost);
                Debug.Log(CurrentCoinsAmount + " = Total Coins Still");
                StartCoroutine(UpdateCoinsAmount());
            }
            else
            {
                Debug.Log("Hurray = > not enough coins to spin");
            }
        }

        public void OnCloseClick() {
            UnityEngine.Object.Instantiate(Resources.Load("AudioPrefabs/CloseClick"));
        }

        List < int > Shuffle(List < int > list) {
            System.Random random = new System.Random();
            int n = list.Count;
            while (n > 1) {
                n--;
                int k = random.Next(n + 1);
                int value = list[k];
                list[k] = list[n];
                list[n] = value;
            }

            return list;
        }

        /// <summary>
        /// Walks the option values alongside coinTextValues and iconImages by position. Coin
        /// options without a re-spin get the coin sprite, and Card options have their text blanked.
        /// Each re-spin option overwrites turnCostOriginal with its respinCost.
        /// </summary>
        void SetSpinnerUI() {
            int i = 0;
            var coinsSprite = Resources.Load<Sprite>("JB/PotionPackSprites/Coin");
            foreach (SpinnerOption val in spinnerAnglesData.Values) {
                if (coinTextValues[i] != null) {
                    if (val.hasRespin)
                        turnCostOriginal = val.respinCost;
                    if (val.itemValue != null) {
                        coinTextValues[i].text = val.itemValue;
                    } else {
                        coinTextValues[i].text = string.Empty;
                    }
						if (val.itemType == ItemType.Coin && !val.hasRespin) {
                        iconImages[i].sprite = coinsSprite;
                    } else if (val.itemType == ItemType.Card) {
                        coinTextValues[i].text = string.Empty;
                    }

                    i++;
                }
            }
            i = 0;
        }

        /// <summary>
        /// When no key equals _startAngle, overallReward stays null; the null is then dispatched
        /// like a reward, and the mediator ignores it.
        /// </summary>
        void GiveAwardByAngle() {
            SpinnerOption overallReward = null;

            if (spinnerAnglesData.ContainsKey(_startAngle)) {
                overallReward = spinnerAnglesData[_startAngle];
            }


            // A re-spin result re-enables the turn button and grants no reward;
            // UpdateSpinnerValues then makes the next spin free.
            if (overallReward != null && overallReward.hasRespin) {
                isReSpin = true;
                TurnButton.gameObject.SetActive(true);
                TurnButton1.interactable = false;
                TurnButton.interactable = true;
                TurnCostObject1.SetActive(false);
            } else {
                rewadsSignal.Dispatch(overallReward);
                UnityEngine.Object.Instantiate(Resources.Load("AudioPrefabs/AchievementClaim"));
                TurnButton.gameObject.SetActive(false);
                TurnCostObject1.SetActive(true);
                TurnButton1.interactable = true;
                TurnButton.interactable = false;
            }
            closeButton.interactable = true;
            UpdateSpinnerValues();
        }

        /// <summary>
        /// If the first spin lands on an ordinary slice, spinCount becomes 1 and TurnCost becomes
        /// turnCostOriginal. On a re-spin slice, TurnCost is forced to 0 and isReSpin is cleared.
        /// </summary>
        void UpdateSpinnerValues() {
            spinCount++;
            if (spinCount >= 1) {
                if (!isReSpin) {
                    TurnCost = turnCostOriginal;
                    spinCostText.text = TurnCost.ToString();
                }
            }
            if (spinCount <= 0 || isReSpin) {
                TurnCost = 0;
                isReSpin = false;
            }
        }

        void Update() {
            if (_isStarted) {
                TurnButton.interactable = false;
                TurnButton1.interactable = false;
                TurnButton.GetComponent < Image > ().color = new Color(255, 255, 255, 0.8f);
            }
            if (isReSpin) {
                TurnButton.interactable = true;
                TurnButton1.interactable = true;
                TurnButton.GetComponent < Image > ().color = new Color(255, 255, 255, 1f);
                isReSpin = false;
            }
            if (!_isStarted)
                return;

            float duration = 4;



            // Past four seconds the timer is clamped to duration, so t below is exactly 1 on the
            // landing frame.
            _currentLerpRotationTime += Time.deltaTime;
            if (_currentLerpRotationTime > duration || Circle.transform.eulerAngles.z == _finalAngle) {
                _currentLerpRotationTime = duration;

                // The landed angle, reduced to one turn, is both the lookup key and the start of
                // the next spin. C# % keeps the sign, so -4176 gives -216.
                _startAngle = _finalAngle % 360;

                GiveAwardByAngle();
                _isStarted = false;
                TurnButton.interactable = true;
                TurnButton.GetComponent < Image > ().color = new Color(255, 255, 255, 1f);
            }

            float t = _currentLerpRotationTime / duration;
            // This is smootherstep, 6t^5 - 15t^4 + 10t^3. Its slope is zero at both ends, and t =
            // 0.5 stays 0.5.
            t = t * t * t * (t * (6f * t - 15f) + 10f);
            float angle = Mathf.Lerp(_startAngle, _finalAngle, t);
            Circle.transform.eulerAngles = new Vector3(0, 0, angle);


        }

        void RewardCoins(int awardCoins) {
            StartCoroutine(UpdateCoinsAmount());

        }

        IEnumerator HideCoinsDelta() {
            yield return new WaitForSeconds(1);
        }

        IEnumerator UpdateCoinsAmount() {
			// Adding TurnCost back gives the balance before the spin cost. With CurrentCoinsAmount
			// 400 and TurnCost 100, the text counts from 500 down to 400 over half a second, then
			// shows the exact value.
			var previousCoinsAmount = CurrentCoinsAmount+TurnCost;
            float elapsedTime = 0.0f;

            while (elapsedTime < 0.5f) {
				currentCoinsText.text = Mathf.Floor(Mathf.Lerp(previousCoinsAmount, CurrentCoinsAmount, elapsedTime / 0.5f)).ToString();
                elapsedTime += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            previousCoinsAmount = CurrentCoinsAmount;
			currentCoinsText.text = CurrentCoinsAmount.ToString();
        }
    }
}
