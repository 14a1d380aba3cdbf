/*
 * Tests standalone scripts: the tag collector, the fireball, the store link, the XML node paths
 * and the random pickers. Scene-based tests reset the host and step frames, while the XML checks
 * build nodes directly and need no reset.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScriptTests
{
	[Fact]
	public void CollectionerCollectsTaggedObjectsOnContactShowsTheCountAndWins()
	{
		Host.Reset();
		// A UserInterface must exist for Collectioner to write its counter and switch modes.
		new GameObject("UserInterface").AddComponent<UserInterface>();
		GameObject[] coins = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			coins[i] = new GameObject("Coin");
			coins[i].tag = "Coin";
			coins[i].AddComponent<SphereCollider>();
			// Coins sit at z=3 and z=6, so each move of the player touches only one coin.
			coins[i].transform.position = new Vector3(0, 0, 3 + 3 * i);
		}
		GameObject explosion = new GameObject("Explosion");
		Host.MarkAsset(explosion);
		Collectioner player = new GameObject("Player").AddComponent<Collectioner>();
		player.gameObject.AddComponent<SphereCollider>();
		player.ObjectTag = "Coin";
		player.ShowInfo = true;
		player.Explosion = explosion;

		Scenes.Frames(1);
		// With ShowInfo the count, 0 of 2, is drawn before any contact.
		Assert.True(Game.Drew("Label", "0/2"));
		player.transform.position = new Vector3(0, 0, 3);
		Scenes.Frames(2);
		// Contact destroys only the touched coin and spawns the Explosion copy.
		Assert.True(coins[0] == null && coins[1] != null && GameObject.Find("Explosion") != null);
		Assert.Equal(("1/2", InterfaceMode.Game), (UserInterface.Instance.LeftUpText, UserInterface.Instance.Mode));
		player.transform.position = new Vector3(0, 0, 6);
		Scenes.Frames(2);
		// Collecting the last coin switches the interface to Win.
		Assert.Equal(("2/2", InterfaceMode.Win), (UserInterface.Instance.LeftUpText, UserInterface.Instance.Mode));
	}

	[Fact]
	public void FireballFliesAlongZHurtsOnlyAiFightersAndExpiresAfterASecond()
	{
		FightingInterface f = Game.Fight();
		Fighter player = f.Fighters[0], ai = f.Fighters[1];
		ai.GetComponent<FighterAI>().enabled = false;
		player.gameObject.AddComponent<SphereCollider>();
		ai.gameObject.AddComponent<SphereCollider>();
		GameObject prefab = new GameObject("Fireball");
		Host.MarkAsset(prefab);
		Fireball ball = prefab.AddComponent<Fireball>();
		ball.Speed = 6;
		ball.Damage = 20;
		ball.Explosion = player.Explosion;
		// A small radius means the ball touches a fighter's collider only when the two overlap.
		prefab.AddComponent<SphereCollider>().radius = 0.1f;

		Fireball forth = ((GameObject)Object.Instantiate(prefab, Vector3.zero, Quaternion.identity)).GetComponent<Fireball>();
		Fireball back = ((GameObject)Object.Instantiate(prefab, Vector3.zero, Quaternion.identity)).GetComponent<Fireball>();
		back.Inverse = true;
		Scenes.Frames(5);
		// Five frames at Speed 6 expect one unit of travel, and Inverse flips the direction along
		// z.
		Assert.True(forth.transform.position == new Vector3(0, 0, 1) && back.transform.position == new Vector3(0, 0, -1));
		Scenes.Frames(5);
		// Forth reaches the computer and is destroyed, leaving the explosion; the health values
		// show that only the computer lost 20.
		Assert.True(forth == null && back != null && GameObject.Find("Explosion") != null);
		Assert.Equal((100, 80), (player.Health, ai.Health));
		Scenes.Frames(25);
		// 25 more frames, 35 in all, exceed the one-second lifetime, and back is gone.
		Assert.True(back == null);
	}

	[Fact]
	public void StoreLinkOpensTheGamesPage()
	{
		Host.Reset();
		url link = new GameObject("Store").AddComponent<url>();
		// OnClick is expected to print an OpenURL call that begins with the store page prefix.
		Assert.StartsWith("OpenURL: https://play.google.com/store/apps/details?id=", Game.Printed(link.OnClick));
	}

	[Fact]
	public void XmlNodePathsReachValuesListsAndNodesAndTheListPushesAndPops()
	{
		XMLNode first = new XMLNode(), second = new XMLNode();
		first["name"] = "left";
		second["name"] = "right";
		XMLNodeList items = new XMLNodeList();
		// Push returns the new item count.
		Assert.Equal(1, items.Push(first));
		Assert.Equal(2, items.Push(second));
		XMLNode root = new XMLNode();
		root["items"] = items;
		root["title"] = "robots";

		// Path segments split on '>', and a numeric segment indexes a list; 'title>ignored' shows
		// that a path reaching a string value returns it and drops the rest.
		Assert.Equal("right", root.GetValue("items>1>name"));
		Assert.Equal("robots", root.GetValue("title>ignored"));
		Assert.Same(items, root.GetNodeList("items"));
		Assert.Same(first, root.GetNode("items>0"));
		// Index 2 is past the list's two items, so the lookup throws.
		Assert.Throws<System.ArgumentOutOfRangeException>(() => root.GetNode("items>2"));
		Assert.Same(second, items.Pop());
		// Pop removes and returns the last pushed node, leaving only first.
		Assert.Same(first, Assert.Single(items));
	}

	[Fact]
	public void RandomPicksComeFromTheItemsAndTheFactoryGivesNullOutOfRange()
	{
		int[] numbers = { 1, 2, 3 };
		HashSet<int> picked = new HashSet<int>(), listPicked = new HashSet<int>();
		for (int i = 0; i < 100; i++)
		{
			picked.Add(numbers.Rnd());
			listPicked.Add(new List<int>(numbers).Rnd());
		}
		// 100 draws over three items are expected to pick each of them, for both the array and the
		// list overloads.
		Assert.Equal(new HashSet<int>(numbers), picked);
		Assert.Equal(new HashSet<int>(numbers), listPicked);

		Host.Reset();
		RandomFactory factory = new RandomFactory();
		factory.Objects = new[] { new GameObject("A"), new GameObject("B") };
		Assert.Same(factory.Objects[1], factory.Get(1));
		// Get returns null for indices outside 0 to Objects.Length-1 rather than throwing.
		Assert.Null(factory.Get(2));
		Assert.Null(factory.Get(-1));
		Assert.Contains(factory.GetRandom(), factory.Objects);
	}
}
