using UnityEngine;
using Zalmera.Controller;
using Zalmera.Model;

namespace Zalmera.Room1
{
    [RequireComponent(typeof(PickController))]
    public class BackFolder : MonoBehaviour
    {
        /// <summary>
        /// A folder taken from the back desk; the first press leaves a hidden copy behind, up to
        /// four folders, then the stack is hidden.
        /// </summary>
        public GameObject folders; // collective of all behind folders
        public GameObject hiddenHeart;
        public Transform foldersParent; // refernce to folders parent for instantiating
        public Sprite folderPickup; // the regular Folder sprite, we need to replace it with folder Drop, which represents how it should be when placed on table
        public Sprite folderDropTable; // sprite shown when the folder lies on the desk
        public GameObject officeDesk; // the object on which, when dropped, the sprite should change to folder drop
        public CabinetController cabinet; // the cabinet whose open drawer receives the folder
        public BoxCollider2D dropArea;
        public GameObject[] cabinetDrawer; // enable all cabinet retractable drawers, when we drop object on them - triggeraction is called
        
        private Vector2 colliderSize;
        private Vector2 colliderOffset;
        private BoxCollider2D coll;
        internal bool isClone;
        private PickController pickController;
        private Vector3 defaultPosition;

        void Awake()
        {
            
            // Saved in Awake so the copy made later is placed where the scene put the original,
            // not where it was dragged.
            defaultPosition = transform.position;
        }

        void Start()
        {
            coll = GetComponent<BoxCollider2D>();

            colliderSize = coll.size;
            // Stored on Start because PlaceObject shrinks the collider; MouseDown puts these
            // values back when the folder is taken out again.
            colliderOffset= coll.offset;

            pickController = GetComponent<PickController>();
            pickController.TriggerMouseDown+= MouseDown;
            pickController.TriggerMouseUp += MouseUp;
            pickController.TriggerAction += TargetAction;
        }

        void MouseDown()
        {
            //size and offset for object
            coll.size = colliderSize;
            coll.offset= colliderOffset;
            //just to make sure object size is back to normal
            transform.localScale = Vector3.one;

            //draging sound
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Folder Pick Up");

            //disable drawer colliders and enable the drop area trigger collider
            SetCabinetDrawers(false);

            //enable outliner collider
            GetComponent<PolygonCollider2D>().enabled=true;
            pickController.spriteRenderer.sprite = pickController.defaultSprite;

            //clone only one time
            if (isClone) return;
            // The copy is hidden and appears only as the next folder; the first three picks make
            // one each, so four folders in all, and on the fourth pick no copy is made.
            if (DataManager.Instance.BackDeskFolders < 3)
            {
                GameObject go = Instantiate(this.gameObject, defaultPosition, Quaternion.identity) as GameObject;
                if (go)
                {
                    go.transform.SetParent(foldersParent);
                    go.GetComponent<SpriteRenderer>().enabled = false;
                    // The copy keeps the plain name while this object gets "(Clone)", so the copy
                    // acts as the fresh original on its next press.
                    go.name = this.name;
                }
            }
            
            DataManager.Instance.BackDeskFolders++;
            isClone = true;
            name = name + "(Clone)";

            // The fourth pick hides the stack behind the desk.
            if (DataManager.Instance.BackDeskFolders != 4) return;
            folders.SetActive(false);
        }

        void MouseUp()
        {
            pickController.spriteRenderer.sprite = folderPickup;
            // The drawer colliders come back 0.2 seconds later, so the drop just made is not
            // caught by a drawer collider.
            Invoke("DelayCabinetState", 0.2f);
        }

        //Trigger will be called even when the object is dropped on obstacles like table, so first we have to make sure its dropped on trigger
        void TargetAction(Collider2D collider)
        {
            MonoBehaviour.print(cabinet.isDrawerOpen);
            if (collider.tag == "Cabinet" && cabinet.isDrawerOpen){
                cabinet.HandlePlaceFolder();
                SetCabinetDrawers(true); //active drawer contaienr child, so script can delete clones
                // Placement waits a moment so it runs after this drop is fully handled.
                Invoke("WaitUntilMouseIsUp", 0.01f);
            }

            //if all folders placed, show hidden heart
            if (DataManager.Instance.BackDeskFolders == 4) hiddenHeart.SetActive(true);
        }

        //wait until mouse is up (player can trigger this method few frames early) then revert back the options done on mouse down event
        void DelayCabinetState()
        {
            SetCabinetDrawers(true);
        }

        void SetCabinetDrawers(bool state)
        {
            // The drop area and the drawer colliders are always set opposite: while dragging only
            // the drop area takes drops.
            dropArea.enabled = !state;
            foreach (GameObject drawer in cabinetDrawer)
                drawer.GetComponent<BoxCollider2D>().enabled = state;
        }

        //call SFX upon drop
        void OnCollisionEnter2D(Collision2D coll)
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect,"Folder Drop");
            if (coll.gameObject == officeDesk)
                pickController.spriteRenderer.sprite = folderDropTable;
        }

        //wait until mouse is up, then realign offset and size of trigger boxcollider2d to be on it's default, and finally call place object
        void WaitUntilMouseIsUp()
        {
            GetComponent<PolygonCollider2D>().enabled = false;
            pickController.spriteRenderer.sprite = pickController.defaultSprite;
            cabinet.PlaceObject(transform);
        }
    }
}
