/*
 * A scrollbar that sends its position to a named cross-platform input axis while it is enabled.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnitySampleAssets.CrossPlatformInput
{
    public class InputAxisScrollbar : Scrollbar
    {
        public string axis;

        protected override void OnEnable()
        {
            base.OnEnable();
            // This is paired with the removal in OnDisable, so disabling and re-enabling never
            // leaves two listeners attached.
            onValueChanged.AddListener (HandleInput);
        }

        protected override void OnDisable()
        {
            onValueChanged.RemoveListener (HandleInput);
            base.OnDisable();
        }

        private void HandleInput (float arg0)
        {
            // Maps the 0 to 1 scrollbar value onto -1 to 1. For example, 0.5 sends 0 and 1 sends
            // 1.
            CrossPlatformInputManager.SetAxis (axis, value*2 - 1);
        }
    }
}
