/*
 * Turns a list of buttons into a tab bar in which exactly one tab is marked as selected. Init
 * stores the swipe setting, hooks each button's click to OnTabButton and selects the first tab.
 * OnTabButton updates every button's look, plays a sound unless the change is instant, records
 * activeButton and raises TabButtonPressed. If swipe was enabled at Init, Enable and Disable add
 * and remove OnSwipe on LeanTouch, and a swipe steps to the neighbouring tab. Init must run before
 * Enable, because Enable reads the flag that Init sets.
 */
using System;
using System.Collections.Generic;
using Lean.Touch;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
    public class TabNavigation : MonoBehaviour
    {
        [Inject]
        private SoundService soundService;

        public List<Button> TabButtonList = new List<Button>();
        /// <summary>
        /// The empty default handler lets the event be raised without a null check.
        /// </summary>
        public event Action<Button> TabButtonPressed = delegate { };

        private Button activeButton;
        private bool isSwipeEnabled;

        public void Init(bool enableSwipe)
        {
            isSwipeEnabled = enableSwipe;

            // With no buttons, Init returns before adding any listeners or making a selection, but
            // the swipe flag has already been stored.
            if(TabButtonList.Count == 0)
            {
                return;
            }

            for (var i = 0; i < TabButtonList.Count; i++)
            {
                // Copying the button into a local inside the loop gives each lambda its own
                // button.
                var button = TabButtonList[i];
                button.onClick.AddListener((() => OnTabButton(button, true)));
            }

            // The first tab is selected instantly: no sound plays, but TabButtonPressed still
            // fires.
            SelectTabButton(TabButtonList[0]);
        }

        public void Enable()
        {
            if (isSwipeEnabled)
            {
                LeanTouch.OnFingerSwipe += OnSwipe;
            }
        }

        public void Disable()
        {
            if (isSwipeEnabled)
            {
                LeanTouch.OnFingerSwipe -= OnSwipe;
            }
        }

        private void OnSwipe(LeanFinger finger)
        {
            Vector2 swipe = finger.SwipeScreenDelta;

            // A swipe counts only when its horizontal part is larger than its vertical part. For
            // example, a delta of (-80, 30) moves to the next tab, and (40, 60) does nothing. A
            // leftward swipe advances to the next tab.
            if (swipe.x < -Mathf.Abs(swipe.y))
            {
                MoveRight();
            }

            if (swipe.x > Mathf.Abs(swipe.y))
            {
                MoveLeft();
            }
        }

        public void SelectTabButton(Button button)
        {
            OnTabButton(button, true, true);
        }

        public void OnTabButton(Button pressedButton, bool fireEvent = true, bool instant = false)
        {
            foreach (var button in TabButtonList)
            {
                var tabButton = button as TabButton;

                if (tabButton != null)
                {
                    // A TabButton draws its own selected state; instant is passed on so the first
                    // selection can skip any transition.
                    tabButton.SetTabSelected(button == pressedButton, instant);
                }
                else
                {
                    // Plain buttons show selection by becoming non-interactable, so the active tab
                    // cannot be clicked again.
                    button.interactable = button != pressedButton;
                }
            }

            if (!instant)
            {
                soundService.PlaySfx(SoundId.UI_Generic);
            }

            activeButton = pressedButton;

            if (fireEvent)
            {
                TabButtonPressed(pressedButton);
            }
        }

        private void MoveLeft()
        {
            // Starting at index 1 means the first tab has no left neighbour. If the active button
            // is first, or is not in the list, nothing happens.
            for (var i = 1; i < TabButtonList.Count; i++)
            {
                var button = TabButtonList[i];

                if (button == activeButton)
                {
                    OnTabButton(TabButtonList[i - 1], true);
                    break;
                }
            }
        }

        private void MoveRight()
        {
            // The loop stops before the last index, so swiping past the last tab does nothing.
            for (var i = 0; i < TabButtonList.Count - 1; i++)
            {
                var button = TabButtonList[i];

                if (button == activeButton)
                {
                    OnTabButton(TabButtonList[i + 1], true);
                    break;
                }
            }
        }
    }
}
