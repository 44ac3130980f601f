using UnityEngine;
using Zalmera.Controller;

namespace Zalmera.Room1
{
    public class SafeDoor : MonoBehaviour
    {
        private const string param = "toggle";
        public string[] safeSounds;

        private Animator animator;
        private AnimController ac;

        private int clickCount; // 몇 번 클릭했는지 세는 변수

        private void Start()
        {
            animator = GetComponent<Animator>();
        }

        private void OnMouseUp()
        {
            if (clickCount < 3)
            {
                // safeSounds needs at least three entries, indexed 0 to 2.
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, safeSounds[clickCount], 1, false, false, true);
                clickCount++;
            }
            else
            {
                ToggleState();
            }
        }

        /// <summary>
        /// Toggle 상태를 변경
        /// </summary>
        private void ToggleState()
        {
            // Holds the new state, the inverse of the current flag; true means the door now opens.
            bool beforeValue = !animator.GetBool(param);
            animator.SetBool(param, beforeValue);

            // Closing restarts the three-click sequence before the next toggle.
            if (!beforeValue)
                clickCount = 0;

            string st = beforeValue ? "Safe Open" : "Safe Close";
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, st, 1, false, false, true);
        }
    }
}
