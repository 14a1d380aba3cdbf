/*
 * Picks random elements. Extension methods cover arrays and sequences, and a serializable holder
 * of GameObjects returns one by index or at random.
 */
using System;
using System.Linq;
using UnityEngine;

public static class RandomExtensions
{
	public static T Rnd<T>(this T[] items)
	{   
		return items[UnityEngine.Random.Range(0, items.Length)];
	}
	
	public static T Rnd<T>(this System.Collections.Generic.IEnumerable<T> items)
	{
		return items.ToList()[UnityEngine.Random.Range(0, items.Count())];
	}
}

	[Serializable]
	public class RandomFactory
	{
		
		public GameObject[] Objects;

	public RandomFactory()
	{
	}
	
	public GameObject Get(int i)
	{
		// Out-of-range indexes give null; with an empty Objects, Random.Range(0, 0) returns 0, so
		// GetRandom returns null.
		if(i>= 0 && i < Objects.Length)
		{
			return Objects[i];
		}
		return null;
	}
	
	public GameObject GetRandom()
	{
		return Get(UnityEngine.Random.Range(0, Objects.Length));
	}
}
