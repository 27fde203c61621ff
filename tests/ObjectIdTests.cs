/*
 * Checks the manager that gives each gameplay and inventory object an id. Ids differ between
 * objects, stay the same on repeated reads and carry a type prefix in their names. A destroyed
 * object's entry is dropped, and an id that appears twice is given out again.
 */
using System;
using System.Collections;
using EscapeEngine;
using Utilities.GOID;
using UnityEngine;
using Xunit;

/// <summary>Each scene object gets its own id, kept while it lives.</summary>
public class ObjectIdTests : GameTest
{
	static IList Entries()
	{
		// Reads the manager's private entry list by field name, so the tests can count and change
		// entries.
		return (IList)Get(UniqueGOIDManager.Instance, "idIDContainderList");
	}

	[Fact]
	public void ObjectsGetOwnStableIdsAndDestroyedOnesAreDropped()
	{
		GameplayObject box = Make<GameplayObject>("Box");
		InventoryObject key = Make<InventoryObject>("Key");
		UnityHost.RunFrames(1);
		int boxId = box.ID.ID;
		Assert.Equal("[Gameplay] Box", box.ID.Name);
		Assert.Equal("[Inventory] Key", key.ID.Name);
		Assert.NotEqual(boxId, key.ID.ID);
		Assert.Equal(boxId, box.ID.ID);
		Assert.True(boxId >= 0 && key.ID.ID >= 0);
		Assert.Equal(2, Entries().Count);

		UnityEngine.Object.Destroy(key.gameObject);
		Assert.Equal(boxId, box.ID.ID);
		Assert.Single(Entries());

		// A GOIDComponent on a plain GameObject has no id to give, and reading it throws.
		GameObject plain = new GameObject("Plain", typeof(GOIDComponent));
		Assert.Throws<NotImplementedException>(() => plain.GetComponent<GOIDComponent>().ID);
	}

	[Fact]
	public void ADuplicatedIdIsReissuedAndBothStayStable()
	{
		GameplayObject first = Make<GameplayObject>("First");
		GameplayObject second = Make<GameplayObject>("Second");
		int id = first.ID.ID;
		Assert.NotEqual(id, second.ID.ID);
		// A copied scene can hold the same id twice.
		object entry = Entries()[1];
		// Writing the first object's id into the second entry makes a collision; the next reads
		// must give two different ids, and those ids must then stay fixed.
		entry.GetType().GetField("ID").SetValue(entry, id);

		int a = first.ID.ID, b = second.ID.ID;
		Assert.NotEqual(a, b);
		Assert.Equal((a, b), (first.ID.ID, second.ID.ID));
		Assert.Equal(2, Entries().Count);
	}
}
