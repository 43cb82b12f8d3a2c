/*
 * Copies each GameObject's world position into a new list, index for index with the array; an
 * empty array gives an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ActionBowling
{
	/// <summary>
	/// Helpers over groups of GameObjects.
	/// </summary>
	public static class EGameObject
	{
		public static List<Vector3> GetPositions(GameObject[] objects)
		{
			List<Vector3> positions = new List<Vector3>();
			foreach (GameObject go in objects)
			{
				positions.Add(go.transform.position);
			}
			return positions;
		}
	}
}
