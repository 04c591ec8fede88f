/*
 * Fills a level segment with gravity wells once, when it starts. For each of eight rows, anchored
 * at the spawnVert transforms, it picks a well kind and a number of tries. Each try lands in a
 * random spawnHoriz column with a small jitter. A try is dropped, not retried, if it lands too
 * close to a well already placed. The required gap depends on the kinds of both wells. Progress is
 * appended to debugText. The code needs at least eight spawnVert entries, three spawnHoriz entries
 * and three gravWells prefabs.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SegmentBuilder : MonoBehaviour
{
	public GameObject[] gravWells;
	public GameObject nextSpawnTrigger;
	public TextMesh debugText;
	public Transform[] spawnHoriz;
	public Transform[] spawnVert;

	public SegmentBuilder()
	{
	}

	public virtual void Start()
	{
		debugText.text = debugText.text + "\nStarted";
		UnityScript.Lang.Array placedWells = new UnityScript.Lang.Array();
		int columnCount = 3;
		int rowCount = 8;
		debugText.text = debugText.text + "\n HorizLength =  " + spawnHoriz.Length;
		debugText.text = debugText.text + "\n VertLength =  " + spawnVert.Length;
		float yOffset = 0f;
		float xOffset = 0f;
		for (int row = 0; row < rowCount; row++)
		{
			debugText.text = debugText.text + "\n i =  " + row;
			// The first and last rows pick only kind 0 or 1. Middle rows may also pick kind 2.
			bool isEdgeRow = row == 0 || row == rowCount - 1;
			int gravSpawn;
			if (isEdgeRow)
			{
				gravSpawn = UnityEngine.Random.Range(0, 2);
			}
			else
			{
				gravSpawn = UnityEngine.Random.Range(0, 3);
			}
			debugText.text = debugText.text + "\n gravSpawn =  " + gravSpawn;
			// The upper bound is exclusive, so a larger kind or a higher GameCore.diffSet means
			// fewer tries. For example, diffSet 1 with kind 2 gives Range(1, 3), which is 1 or 2.
			int numPlanInVert = UnityEngine.Random.Range(1, 6 - GameCore.diffSet - gravSpawn);
			debugText.text = debugText.text + "\n numPlanInVert =  " + numPlanInVert;
			if (numPlanInVert < 1)
			{
				numPlanInVert = 1;
			}
			debugText.text = debugText.text + "\n numPlanInVert P2=  " + numPlanInVert;
			for (int dud = 0; dud < numPlanInVert; dud++)
			{
				debugText.text = debugText.text + "\n dud =  " + dud;
				int column = UnityEngine.Random.Range(0, columnCount);
				if (isEdgeRow)
				{
					if (row == 0)
					{
						// The first row jitters only upward, from 0 to 1. The last row jitters
						// only downward, from -1.25 to -0.25. Middle rows use -1.25 to 1. The x
						// jitter is -2 to 1.75 in steps of 0.25.
						yOffset = UnityEngine.Random.Range(0, 5) * 0.25f;
						xOffset = UnityEngine.Random.Range(-8, 8) * 0.25f;
					}
					else if (row == rowCount - 1)
					{
						yOffset = UnityEngine.Random.Range(-5, 0) * 0.25f;
						xOffset = UnityEngine.Random.Range(-8, 8) * 0.25f;
					}
				}
				else
				{
					yOffset = UnityEngine.Random.Range(-5, 5) * 0.25f;
					xOffset = UnityEngine.Random.Range(-8, 8) * 0.25f;
				}
				float y = spawnVert[row].position.y + yOffset;
				float x = spawnHoriz[column].position.x + xOffset;
				Vector3 spawnPos = new Vector3(x, y, 0f);
				// The new well's own spacing is 4.5 for kind 0, 6 for kind 1 and 9 for kind 2.
				float minDist = 4.5f;
				if (gravSpawn == 1)
				{
					minDist = 6f;
				}
				else if (gravSpawn == 2)
				{
					minDist = 9f;
				}
				int tooClose = 0;
				if (placedWells.length > 0)
				{
					for (int j = 0; j < placedWells.length; j++)
					{
						Vector4 placed = (Vector4)placedWells[j];
						Vector3 placedPos = new Vector3(placed.x, placed.y, placed.z);
						// For example, a new kind 1 well (6) next to a placed kind 0 well (4.5)
						// needs 6 units. A new kind 0 next to a placed kind 1 needs 5.
						float baseDist = 4.5f;
						// The placed well's own spacing; the larger of the two wells' spacings holds.
						if (placed.w == 1)
						{
							baseDist = 5f;
						}
						else if (placed.w == 2)
						{
							baseDist = 9f;
						}
						float neededDist = Mathf.Max(minDist, baseDist);
						float dist = Vector3.Distance(spawnPos, placedPos);
						if (dist < neededDist)
						{
							tooClose = 1;
							// Jumping j to the end stops the scan at the first conflict.
							j = placedWells.length;
						}
					}
				}
				if (tooClose == 0)
				{
					Instantiate(gravWells[gravSpawn], spawnPos, Quaternion.identity);
					// The w component stores the well's kind, so later candidates can look up its
					// spacing.
					placedWells.Push(new Vector4(spawnPos.x, spawnPos.y, spawnPos.z, gravSpawn));
				}
			}
		}
	}
}
