/*
 * Opens and closes a cell door by flipping an Animator bool on mouse release, playing a sound for
 * each click. The door locker and the thief placeholder's colliders follow that bool: the locker
 * shows while the door is shut, and the colliders are enabled while it is open.
 */
using UnityEngine;
using Zalmera.Controller;

namespace Zalmera.Room3
{
    public class PrisonCellController : MonoBehaviour, IClickable {
        private const string param = "toggle";
        public GameObject doorLocker;
        public GameObject thiefPlaceHolder;
        /// <summary>
        /// When true, a click only plays the locked sound and leaves the door as it is.
        /// </summary>
        internal bool isDoorLocked = false;

        private Animator animator;

        // Use this for initialization
        void Awake () {
            animator = GetComponent<Animator>();
        }

        public void MouseUp() {
            if (isDoorLocked) {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Jail Cell Door Locked");
                return;
            }
                        

            // The Animator bool is the only record of whether the door is open.
            bool isOpen = animator.GetBool(param);

            string soundToPlay = !isOpen ? "Jail Cell Door Open" : "Jail Cell Door Close";
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, soundToPlay);   


            animator.SetBool(param, !isOpen);
            doorLocker.SetActive(!animator.GetBool(param));
            thiefPlaceHolder.GetComponent<BoxCollider2D>().enabled = animator.GetBool(param);
                
            foreach (BoxCollider2D collider in Utilities.GetChildsComponents<BoxCollider2D>(thiefPlaceHolder.transform)) {
                collider.enabled = animator.GetBool(param);
            }
        }

        public void MouseDown() {
        }

        public void Init() {
            // This must run after Awake has set the animator. It syncs the child colliders but not
            // the placeholder's own collider or the locker.
            foreach (BoxCollider2D collider in Utilities.GetChildsComponents<BoxCollider2D>(thiefPlaceHolder.transform)) {
                collider.enabled = animator.GetBool(param);
            }
        }
    }
}
