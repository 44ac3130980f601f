/*
 * Tests the first room's cabinet: two drawers that open one at a time, folders taken from the back
 * desk into the open drawer until the stack hides and a heart appears, paper and a wig case fitted
 * into a drawer under its mask, the money bag, and the safe dial. The constructor builds drawers
 * at x -4 and -2, each with an Animator, a collider, a container and a 200-pixel-wide mask on the
 * Cabinet layer at order 3, plus a Cabinet-tagged drop area at (3, 0).
 */
using UnityEngine;
using Xunit;
using Zalmera.Controller;
using Zalmera.Model;
using Zalmera.Room1;

public class Room1Tests : World
{
	private readonly CabinetController cabinet;
	private readonly CabinetDrawer[] drawers = new CabinetDrawer[2];
	private readonly BoxCollider2D dropArea;

	public Room1Tests ()
	{
		cabinet = Add<CabinetController> ("Cabinet", -4, 4);
		for (int i = 0; i < drawers.Length; i++) {
			GameObject go = Make ("Drawer" + i, 2 * i - 4, 4);
			go.AddComponent<Animator> ();
			go.AddComponent<BoxCollider2D> ();
			drawers [i] = go.AddComponent<CabinetDrawer> ();
			drawers [i].index = i;
			drawers [i].container = Make ("Container", 0, 0, 0, go.transform).transform;
			drawers [i].mask = go.AddComponent<SpriteRenderer> ();
			drawers [i].mask.sprite = new Sprite (new Rect (0, 0, 200, 100), Vector2.zero);
			drawers [i].mask.sortingLayerName = "Cabinet";
			drawers [i].mask.sortingOrder = 3;
		}
		cabinet.drawers = System.Array.ConvertAll (drawers, drawer => drawer.gameObject);
		dropArea = Add<BoxCollider2D> ("DropArea", 3, 0);
		dropArea.tag = "Cabinet";
		// DataManager is a shared singleton, so its flags are reset to start BackDeskFolders and
		// the other counters at zero.
		DataManager.Instance.ResetFlags ();
	}

	/// <summary>
	/// Adds box and polygon colliders and a sprite of the given pixel width with its pivot at the
	/// bottom centre. With sprite false the renderer goes on a child named Wig, as on the wig case.
	/// </summary>
	private static GameObject Folder (string name, float x, float y, float width, bool sprite = true)
	{
		GameObject go = Make (name, x, y);
		go.AddComponent<BoxCollider2D> ();
		go.AddComponent<PolygonCollider2D> ();
		SpriteRenderer renderer = sprite ? go.AddComponent<SpriteRenderer> () : Add<SpriteRenderer> ("Wig", x, y, go.transform);
		renderer.sprite = new Sprite (new Rect (0, 0, width, 100), new Vector2 (width / 2, 0));
		return go;
	}

	[Fact]
	public void FourBackDeskFoldersAreTakenThenTheStackHidesAndTheHeartShows ()
	{
		BackFolder folder = Folder ("Folder", 0, 0, 100).AddComponent<BackFolder> ();
		folder.cabinet = cabinet;
		folder.dropArea = dropArea;
		folder.cabinetDrawer = cabinet.drawers;
		folder.folders = Make ("Stack");
		folder.hiddenHeart = Make ("Heart");
		folder.hiddenHeart.SetActive (false);
		folder.foldersParent = Make ("Folders").transform;
		Frames ();
		// Each pick drags a folder from the desk to the drop area. The first three leave one copy
		// with a disabled sprite in foldersParent; the fourth opens drawer 0 first and makes a
		// detour over a desk.
		for (int pick = 1; pick <= 4; pick++) {
			float from = 0;
			if (pick == 4) {
				Click (-4, 4);
				// dropped on the desk while the drawer is open, it stays out of the drawer
				Make ("Desk", -3, -3, 1).AddComponent<BoxCollider2D> ();
				Drag (0, 0, -3, -3);
				Frames (20);
				Assert.Equal (0, drawers [0].container.childCount);
				from = -3;
			}
			Drag (from, from, 3, 0);
			Frames (20);
			// After the fourth pick foldersParent is empty.
			Assert.Equal (pick < 4 ? 1 : 0, folder.foldersParent.childCount);
			Assert.True (pick == 4 || !folder.foldersParent.GetChild (0).GetComponent<SpriteRenderer> ().enabled);
		}
		// After four picks the counter is 4, the stack is hidden, the heart shows and drawer 0
		// holds one folder.
		Assert.Equal ((4, false, true, 1), (DataManager.Instance.BackDeskFolders, folder.folders.activeSelf, folder.hiddenHeart.activeSelf, drawers [0].container.childCount));
	}

	[Fact]
	public void DrawersOpenOneAtATimeAndClose ()
	{
		Frames ();
		Click (-4, 4);
		Click (-2, 4);
		// Opening drawer 1 while drawer 0 is open closes drawer 0; clicking drawer 1 again closes
		// it. The open sound is heard twice and the close sound once.
		Assert.Equal ((false, true, true), (drawers [0].GetComponent<Animator> ().GetBool ("toggle"), drawers [1].GetComponent<Animator> ().GetBool ("toggle"), cabinet.isDrawerOpen));
		Click (-2, 4);
		Assert.Equal ((false, false, 2, 1), (drawers [1].GetComponent<Animator> ().GetBool ("toggle"), cabinet.isDrawerOpen, Heard ("eff_File Drawer Open"), Heard ("eff_File Drawer Close")));
	}

	[Fact]
	public void PaperAndTheWigCaseGoIntoTheOpenDrawerUnderItsMaskAndFitItsWidth ()
	{
		DeskPaper paper = Folder ("Paper", 0, 0, 300).AddComponent<DeskPaper> ();
		paper.cabinet = cabinet;
		paper.dropArea = dropArea;
		paper.cabinetDrawer = cabinet.drawers;
		paper.paper = Add<SpriteRenderer> ("PaperOnDesk");
		paper.folderPickup = paper.GetComponent<SpriteRenderer> ().sprite;
		GameObject wig = Folder ("WigCase", 0, -3, 100, false);
		wig.AddComponent<PickController> ();
		CabinetObject wigCase = wig.AddComponent<CabinetObject> ();
		wigCase.cabinet = cabinet;
		wigCase.dropArea = dropArea;
		Frames ();
		// Opens drawer 0 so both drops go into its container.
		Click (-4, 4);
		Drag (0, 0, 3, 0);
		Frames (2);
		Drag (0, -3, 3, 0);
		SpriteRenderer sheet = paper.GetComponent<SpriteRenderer> (), wigSprite = wig.transform.GetChild (0).GetComponent<SpriteRenderer> ();
		// The 300-pixel paper is fitted to the 200-pixel mask, giving a scale of 200 / 300 =
		// 0.667. The 100-pixel wig case keeps a scale of 1. Both sort at 2, one below the mask's
		// 3.
		Assert.Equal ((drawers [0].container, "Cabinet", 2, .667f), (paper.transform.parent, sheet.sortingLayerName, sheet.sortingOrder, System.MathF.Round (paper.transform.localScale.x, 3)));
		Assert.Equal ((drawers [0].container, "Cabinet", 2, 1f), (wig.transform.parent, wigSprite.sortingLayerName, wigSprite.sortingOrder, wig.transform.localScale.x));
	}

	[Fact]
	public void TheMoneyBagOpensAndCloses ()
	{
		GameObject bag = Make ("Bag", 0, -3);
		bag.AddComponent<BoxCollider2D> ();
		bag.AddComponent<MoneyBag> ();
		GameObject open = Make ("Open", 0, -3, 0, bag.transform), closed = Make ("Closed", 0, -3, 0, bag.transform);
		open.SetActive (false);
		// The Open child starts inactive; the first click swaps the two children and plays the
		// open sound.
		Click (0, -3);
		Assert.Equal ((true, false, 1), (open.activeSelf, closed.activeSelf, Heard ("eff_Money Bag Open")));
		Click (0, -3);
		Assert.Equal ((false, true, 1), (open.activeSelf, closed.activeSelf, Heard ("eff_Money Bag Close")));
	}

	[Fact]
	public void TheSafeOpensOnTheFourthClickAndClosingStartsTheDialAgain ()
	{
		GameObject go = Make ("Safe", 0, -3);
		Animator animator = go.AddComponent<Animator> ();
		go.AddComponent<BoxCollider2D> ();
		go.AddComponent<SafeDoor> ().safeSounds = new[] { "Dial1", "Dial2", "Dial3" };
		Frames ();
		// The first three clicks turn the dial, and the fourth opens the safe.
		for (int i = 0; i < 4; i++)
			Click (0, -3);
		Assert.Equal ((1, 1, true, 1), (Heard ("eff_Dial1"), Heard ("eff_Dial3"), animator.GetBool ("toggle"), Heard ("eff_Safe Open")));
		// The first click closes the safe, and the second turns the dial again, so Dial1 has been
		// heard twice.
		Click (0, -3);
		Click (0, -3);
		Assert.Equal ((false, 1, 2), (animator.GetBool ("toggle"), Heard ("eff_Safe Close"), Heard ("eff_Dial1")));
	}
}
