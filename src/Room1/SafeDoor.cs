/*
 * Makes a safe door react to mouse releases. The first three clicks each play the next cue from
 * safeSounds. Later clicks flip the Animator's "toggle" bool and play an open or close cue.
 * Closing resets the count so the three-click sequence starts again.
 */
using UnityEngine;
using Zalmera.Controller;

namespace Zalmera.Room1
{
    public class SafeDoor : MonoBehaviour
    {
        private const string param = "toggle";
        public string[] safeSounds;

        private Animator animator;
        private AnimController animController;

        private int clickCount; // 몇 번 클릭했는지 세는 변수

        private void Start()
        {
            animator = GetComponent<Animator>();
        }

        private void OnMouseUp()
        {
            // clickCount indexes safeSounds, so the array needs at least three entries: clicks one
            // to three play entries 0, 1 and 2, and the fourth click opens the door.
            if (clickCount < 3)
            {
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
            // The inverse of the current flag; true means the door now opens.
            bool isOpening = !animator.GetBool(param);
            animator.SetBool(param, isOpening);

            // Only closing resets the count; while the door is open it stays at 3, so the next
            // click closes the door.
            if (!isOpening)
                clickCount = 0;

            string soundCue = isOpening ? "Safe Open" : "Safe Close";
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, soundCue, 1, false, false, true);
        }
    }
}
