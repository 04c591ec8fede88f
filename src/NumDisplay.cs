/*
 * Shows an integer of up to five digits in five slots. Each slot's NumPlace holds one child object
 * per digit 0 to 9, and that child is switched on to show the digit. Update clamps the value and
 * redraws only when it changes. A redraw clears all slots, then fills just as many slots as the
 * value has digits, so leading slots stay blank. The digit methods split the number by subtracting
 * the higher place values and dividing. ChooseNum lights nothing for a value outside 0 to 9.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class NumDisplay : MonoBehaviour
{
	public GameObject numDispOne;
	public GameObject numDispTwo;
	public GameObject numDispThree;
	public GameObject numDispFour;
	public GameObject numDispFive;
	public int numToBeDisplayed;
	private int lastVar = -1;

	public NumDisplay()
	{
	}

	public virtual void Update()
	{
		// Values of 100000 and above become 99999, the largest number that fits in five slots.
		if (numToBeDisplayed >= 100000)
		{
			numToBeDisplayed = 99999;
		}
		// Redraws only on change; lastVar starts at -1, below any number shown, so the first
		// value always draws.
		if (lastVar != numToBeDisplayed)
		{
			// ChooseNum only ever switches digits on. Without this reset, digits from the previous
			// value would stay lit.
			ResetCount();
			if (numToBeDisplayed >= 10000)
			{
				lastVar = numToBeDisplayed;
				FivePlace();
			}
			else
			{
				if (numToBeDisplayed >= 1000)
				{
					lastVar = numToBeDisplayed;
					FourPlace();
				}
				else
				{
					if (numToBeDisplayed >= 100)
					{
						lastVar = numToBeDisplayed;
						ThreePlace();
					}
					else
					{
						if (numToBeDisplayed >= 10)
						{
							lastVar = numToBeDisplayed;
							TwoPlace();
						}
						else
						{
							// Negative values also land here. OnePlace passes them to ChooseNum,
							// where no case matches, so every slot stays blank.
							if (numToBeDisplayed < 10)
							{
								lastVar = numToBeDisplayed;
								OnePlace();
							}
						}
					}
				}
			}
		}
	}

	public virtual void FivePlace()
	{
		// All divisions here are integer divisions and already truncate. For example, 12345 gives
		// tenThousands 1, then 2345 gives thousands 2, 345 gives hundreds 3, 45 gives tens 4, and
		// ones is 5.
		int tenThousands = checked((int)GameCore.ToFixed(numToBeDisplayed / 10000, 0));
		int thousands = checked(numToBeDisplayed - tenThousands * 10000);
		thousands = checked((int)GameCore.ToFixed(thousands / 1000, 0));
		int hundreds = checked(numToBeDisplayed - (tenThousands * 10000 + thousands * 1000));
		hundreds = checked((int)GameCore.ToFixed(hundreds / 100, 0));
		int tens = checked(numToBeDisplayed - (tenThousands * 10000 + thousands * 1000 + hundreds * 100));
		tens = checked((int)GameCore.ToFixed(tens / 10, 0));
		int ones = checked(numToBeDisplayed - (tenThousands * 10000 + thousands * 1000 + hundreds * 100 + tens * 10));
		ChooseNum(tenThousands, numDispFive);
		ChooseNum(thousands, numDispFour);
		ChooseNum(hundreds, numDispThree);
		ChooseNum(tens, numDispTwo);
		ChooseNum(ones, numDispOne);
	}

	public virtual void FourPlace()
	{
		// For example, 4072 gives thousands 4, then 72 gives hundreds 0, tens 7 and ones 2. The
		// zero still lights slot three.
		int thousands = numToBeDisplayed / 1000;
		int hundreds = checked(numToBeDisplayed - thousands * 1000);
		hundreds = checked((int)GameCore.ToFixed(hundreds / 100, 0));
		int tens = checked(numToBeDisplayed - (thousands * 1000 + hundreds * 100));
		tens = checked((int)GameCore.ToFixed(tens / 10, 0));
		int ones = checked(numToBeDisplayed - (thousands * 1000 + hundreds * 100 + tens * 10));
		ChooseNum(thousands, numDispFour);
		ChooseNum(hundreds, numDispThree);
		ChooseNum(tens, numDispTwo);
		ChooseNum(ones, numDispOne);
	}

	public virtual void ThreePlace()
	{
		int hundreds = checked((int)GameCore.ToFixed(numToBeDisplayed / 100, 0));
		int tens = checked(numToBeDisplayed - hundreds * 100);
		tens = checked((int)GameCore.ToFixed(tens / 10, 0));
		int ones = checked(numToBeDisplayed - (hundreds * 100 + tens * 10));
		ChooseNum(hundreds, numDispThree);
		ChooseNum(tens, numDispTwo);
		ChooseNum(ones, numDispOne);
	}

	public virtual void TwoPlace()
	{
		// For example, 57 / 10 is 5 in integer division, so tens is 5 and ones is 57 - 50 = 7.
		float tens = GameCore.ToFixed(numToBeDisplayed / 10, 0);
		float ones = numToBeDisplayed - tens * 10;
		ChooseNum(checked((int)tens), numDispTwo);
		ChooseNum(checked((int)ones), numDispOne);
	}

	public virtual void OnePlace()
	{
		ChooseNum(numToBeDisplayed, numDispOne);
	}

	public virtual void ChooseNum(int val, GameObject obj)
	{
		// Each slot object must carry a NumPlace component whose ten digit fields are all
		// assigned.
		NumPlace numPlace = obj.GetComponent(typeof(NumPlace)) as NumPlace;
		switch (val)
		{
			case 0:
			{
				numPlace.zeroObject.active = true;
				break;
			}
			case 1:
			{
				numPlace.oneObject.active = true;
				break;
			}
			case 2:
			{
				numPlace.twoObject.active = true;
				break;
			}
			case 3:
			{
				numPlace.threeObject.active = true;
				break;
			}
			case 4:
			{
				numPlace.fourObject.active = true;
				break;
			}
			case 5:
			{
				numPlace.fiveObject.active = true;
				break;
			}
			case 6:
			{
				numPlace.sixObject.active = true;
				break;
			}
			case 7:
			{
				numPlace.sevenObject.active = true;
				break;
			}
			case 8:
			{
				numPlace.eightObject.active = true;
				break;
			}
			case 9:
			{
				numPlace.nineObject.active = true;
				break;
			}
		}
	}

	/// <summary>
	/// SetActiveRecursively(false) turns off each slot and all of its digit children. Only the slot
	/// root is then turned back on, leaving the slot active with every digit hidden.
	/// </summary>
	public virtual void ResetCount()
	{
		numDispOne.SetActiveRecursively(false);
		numDispOne.active = true;
		numDispTwo.SetActiveRecursively(false);
		numDispTwo.active = true;
		numDispThree.SetActiveRecursively(false);
		numDispThree.active = true;
		numDispFour.SetActiveRecursively(false);
		numDispFour.active = true;
		numDispFive.SetActiveRecursively(false);
		numDispFive.active = true;
	}
}
