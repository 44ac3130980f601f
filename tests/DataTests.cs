/*
 * Checks how DataManager resets its flags and several Utilities helpers: raycasts over 2D
 * colliders, comma splitting, interval remapping, and a base64 serialization round trip that
 * accepts some runtime types and throws on others. Each test builds its scene through the World
 * base class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using Xunit;
using Zalmera;
using Zalmera.Model;

public class DataTests : World
{
	/// <summary>
	/// The untyped extra field lets one round trip test which runtime types the deserializer
	/// accepts in an object slot.
	/// </summary>
	[Serializable]
	public class Save
	{
		public List<int> hearts;
		public object extra;
	}

	[Fact]
	public void ResetFlagsClearsTheRoomsButNotTheHearts ()
	{
		DataManager data = DataManager.Instance;
		data.RightBagMoney = data.SafeRightPile = data.BackDeskFolders = 3;
		data.HeartsCounter = 6;
		data.ResetFlags ();
		// ResetFlags zeroes the three room counters but leaves HeartsCounter at 6 with
		// CanCollectHearts still true; at 7 that flag turns false.
		Assert.Equal ((0, 0, 0, 6, true), (data.RightBagMoney, data.SafeRightPile, data.BackDeskFolders, data.HeartsCounter, data.CanCollectHearts));
		data.HeartsCounter = 7;
		Assert.False (data.CanCollectHearts);
	}

	[Fact]
	public void RaysFindCollidersOfTheMaskedLayersUnderAPointOrBelowIt ()
	{
		// Floor sits on layer 3 three units down, and Shelf stays on layer 0 at the origin. A full
		// mask finds Shelf at the origin, the mask 1 << 3 (8) finds nothing there, and going down
		// from y 2 reaches Floor.
		Add<BoxCollider2D> ("Floor", 0, -3).gameObject.layer = 3;
		Add<BoxCollider2D> ("Shelf", 0, 0);
		Assert.Equal ("Shelf", Utilities.Ray2DCustom (~0, Vector3.zero).collider.name);
		Assert.False (Utilities.Ray2DCustom (1 << 3, Vector3.zero));
		Assert.Equal ("Floor", Utilities.Ray2DCustomDown (1 << 3, new Vector3 (0, 2)).collider.name);
		Assert.Single (Utilities.Ray2DAllCustom (~0, Vector3.zero));
	}

	[Fact]
	public void SplitAndRemap ()
	{
		Assert.Equal (new[] { "Desk", "DriverSeat" }, Utilities.SplitStringComma ("Desk,DriverSeat"));
		// 5 is halfway through 0..10, so it maps halfway through 100..200, giving 150; 15 lies
		// outside the range and maps to 250, so the value is not clamped.
		Assert.Equal (150, Utilities.RemapInterval (5, 0, 10, 100, 200));
		Assert.Equal (250, Utilities.RemapInterval (15, 0, 10, 100, 200));
	}

	[Fact]
	public void SerializationRoundTripsAllowedTypesAndRefusesOthers ()
	{
		Save save = Utilities.DeserializeObject<Save> (Utilities.SerializeObject (new Save { hearts = new List<int> { 1, 2 }, extra = "x" }));
		Assert.Equal (new[] { 1, 2 }, save.hearts);
		Assert.Equal ("x", save.extra);
		// An ArrayList in extra raises SerializationException, bytes of a List<int> read as Save
		// raise InvalidCastException, and text that is not base64 raises FormatException.
		Assert.Throws<SerializationException> (() => Utilities.DeserializeObject<Save> (Utilities.SerializeObject (new Save { extra = new ArrayList () })));
		Assert.Throws<InvalidCastException> (() => Utilities.DeserializeObject<Save> (Utilities.SerializeObject (new List<int> ())));
		Assert.Throws<FormatException> (() => Utilities.DeserializeObject<Save> ("not base64!"));
		// a core-library T is held to the same rules as any other core type
		Assert.Equal (new[] { 3 }, Utilities.DeserializeObject<List<int>> (Utilities.SerializeObject (new List<int> { 3 })));
		// An ArrayList asked for directly as T is refused just as it is in a field.
		Assert.Throws<SerializationException> (() => Utilities.DeserializeObject<ArrayList> (Utilities.SerializeObject (new ArrayList ())));
	}
}
