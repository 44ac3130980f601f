using UnityEngine;
using Zalmera.Controller;
using Zalmera.Model;

namespace Zalmera.Room1
{
    [RequireComponent(typeof(PickController))]
    public class DeskPaper : MonoBehaviour
    {
        public CabinetController cabinet;
        public SpriteRenderer paper; // when clicked on DeskPaper on table, target paper should disappear from table
        public Sprite folderPickup; // the regular Folder sprite, we need to replace it with folder Drop, which represents how it should be when placed on table
        public Sprite folderDropTable; // sprite shown when the paper lies on the desk
        public GameObject officeDesk; // the object on which, when dropped, the sprite should change to folder drop
        public BoxCollider2D dropArea;
        public GameObject[] cabinetDrawer; // enable all cabinet retractable drawers, when we drop object on them - triggeraction is called

        private Vector2 colliderSize;
        private Vector2 colliderOffset;
        private BoxCollider2D coll;		
        private PickController pickController;

        void Start()
        {
            coll = GetComponent<BoxCollider2D>();

            colliderSize = coll.size;
            colliderOffset = coll.offset;

            pickController = GetComponent<PickController>();
            pickController.TriggerMouseDown += MouseDown;
            pickController.TriggerMouseUp += MouseUp;
            pickController.TriggerAction += TargetAction;
        }

        void MouseDown()
        {
            //Outline collider must be enaled onDown otherwise player has a hard time pressing the folder on table
            GetComponent<PolygonCollider2D>().enabled = true;
            //size and offset for object
            coll.size = colliderSize;
            coll.offset = colliderOffset;
            //just to make sure object size is back to normal
            transform.localScale = Vector3.one;

            //draging sound
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Folder Pick Up");

            //disable drawer colliders and enable the drop area trigger collider
            SetCabinetDrawers(false);
            
            //disable desk paper
            paper.enabled = false;
            pickController.spriteRenderer.sprite = pickController.defaultSprite;
        }

        void MouseUp()
        {
            pickController.spriteRenderer.sprite = folderPickup;
            Invoke("DelayCabinetState", 0.2f);
        }

        //Trigger will be called even when the object is dropped on obstacles like table, so first we have to make sure its dropped on trigger
        void TargetAction(Collider2D collider)
        {
            // Only the "Cabinet" tag places the paper, because drops on the table also fire this
            // trigger.
            if (collider.tag == "Cabinet" && cabinet.isDrawerOpen)
            {
                // PlaceObject runs here and again in WaitUntilMouseIsUp, once the outline collider
                // is off.
                cabinet.PlaceObject(transform);
                Invoke("WaitUntilMouseIsUp", 0.01f);
            }
        }

        //call SFX upon drop
        void OnCollisionEnter2D(Collision2D coll)
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Folder Drop");
            if (coll.gameObject == officeDesk)
                pickController.spriteRenderer.sprite = folderDropTable;
        }

        //wait until mouse is up (player can trigger this method few frames early) then revert back the options done on mouse down event
        void DelayCabinetState()
        {
            SetCabinetDrawers(true);
        }

        void SetCabinetDrawers(bool state)
        {
            ////enable/disable drop area (cabinet opens from left side which makes a wide mass, we can only implement slider city trigger at this point)
            dropArea.enabled = !state;

            //enable/disable each drawer
            foreach (GameObject drawer in cabinetDrawer)
                drawer.GetComponent<BoxCollider2D>().enabled = state;
        }

        //wait until mouse is up, then realign offset and size of trigger boxcollider2d to be on it's default, and finally call place object
        void WaitUntilMouseIsUp()
        {
            // The outline collider is turned off before the final place so it does not push
            // against the drawer contents.
            GetComponent<PolygonCollider2D>().enabled = false;
            pickController.spriteRenderer.sprite = pickController.defaultSprite;
            cabinet.PlaceObject(transform);
        }

        void OnDestroy()
        {
            pickController.TriggerMouseDown -= MouseDown;
            pickController.TriggerMouseUp -= MouseUp;
            pickController.TriggerAction -= TargetAction;
        }
    }
}
