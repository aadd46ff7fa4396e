/*
 * Returns, for a fish count from 1 to 10, a fixed list of ways to split that many fish into
 * bubbles, each written as a comma-separated string of part sizes. Every string's parts add up to
 * the count and run from largest to smallest; the first entry is always the count alone and the
 * last is all ones. The table is rebuilt as local strings on each call and no instance state is
 * read or written, so the empty Start and Update hooks play no part.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Derives from MonoBehaviour, but the lookup method uses no component or scene state, so it gives
/// the same result wherever the component is attached.
/// </summary>
public class FWOBM_BubbleSizes : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	/// <summary>
	/// Builds a new ArrayList on every call, so a caller may change the returned list without
	/// affecting later calls. Elements are stored as object, so a caller has to cast each to string
	/// and split it on ',' to read the sizes; for example "3,2,1" gives parts 3, 2 and 1. Any count
	/// outside 1 to 10, including zero and negatives, matches no case and yields an empty list
	/// rather than null or an exception.
	/// </summary>
	public ArrayList PartitionOfBubbles(int _fishCount)
	{
		// A single part equal to the whole count means one bubble holding every fish; each group
		// below starts this way.
		string fishCount1 = "1";
		
		string fishCount2 = "2";
		// For two fish the only other option is two bubbles of one fish each.
		string fishCount2permu = "1,1";
		
		// Count 3 has three entries: one bubble, a 2 and 1 split, and three singles.
		string fishCount3 = "3";
		string fishCount3permu1 = "2,1";
		string fishCount3permu2 = "1,1,1";
		
		// Count 4 yields five strings in the order shown, so PartitionOfBubbles(4) returns "4",
		// "3,1", "2,2", "2,1,1", "1,1,1,1".
		string fishCount4 = "4";
		string fishCount4permu1 = "3,1";
		string fishCount4permu2 = "2,2";
		string fishCount4permu3 = "2,1,1";
		string fishCount4permu4 = "1,1,1,1";
		
		// Count 5 yields seven strings; the splits with two parts come before those with three,
		// four and five.
		string fishCount5 = "5";
		string fishCount5permu1 = "4,1";
		string fishCount5permu2 = "3,2";
		string fishCount5permu3 = "3,1,1";
		string fishCount5permu4 = "2,2,1";
		string fishCount5permu5 = "2,1,1,1";
		string fishCount5permu6 = "1,1,1,1,1";
		
		// Count 6 is added as ten strings, from "6" through "1,1,1,1,1,1"; the returned order is
		// that of the Add calls in the switch.
		string fishCount6 = "6";
		string fishCount6permu1 = "5,1";
		string fishCount6permu2 = "4,2";
		string fishCount6permu3 = "3,3";
		string fishCount6permu4 = "4,1,1";
		string fishCount6permu5 = "3,2,1";
		string fishCount6permu6 = "3,1,1,1";
		string fishCount6permu7 = "2,2,1,1";
		string fishCount6permu8 = "2,1,1,1,1";
		string fishCount6permu9 = "1,1,1,1,1,1";
		
		// Count 7 yields fourteen strings, ending with seven ones.
		string fishCount7 = "7";
		string fishCount7permu1 = "6,1";
		string fishCount7permu2 = "5,2";
		string fishCount7permu3 = "4,3";
		string fishCount7permu4 = "5,1,1";
		string fishCount7permu5 = "4,2,1";
		string fishCount7permu6 = "3,3,1";
		string fishCount7permu7 = "3,2,2";
		// The variable suffix does not set position: this "4,1,1,1" string is added right after
		// "3,2,2" and before "3,2,1,1", because only the order of the Add calls below decides the
		// list order.
		string fishCount7permu13 = "4,1,1,1";
		string fishCount7permu8 = "3,2,1,1";
		string fishCount7permu9 = "2,2,2,1";
		string fishCount7permu10 = "2,2,1,1,1";
		string fishCount7permu11 = "2,1,1,1,1,1";
		string fishCount7permu12 = "1,1,1,1,1,1,1";
		
		// Count 8 yields twenty-one strings.
		string fishCount8 = "8";
		string fishCount8permu1 = "7,1";
		string fishCount8permu2 = "6,2";
		string fishCount8permu3 = "5,3";
		string fishCount8permu4 = "4,4";
		string fishCount8permu5 = "6,1,1";
		string fishCount8permu6 = "5,2,1";
		string fishCount8permu7 = "4,3,1";
		string fishCount8permu8 = "4,2,2";
		string fishCount8permu9 = "3,3,2";
		string fishCount8permu10 = "5,1,1,1";
		string fishCount8permu11 = "4,2,1,1";
		// Added in this position, so "2,2,2,2" appears between "4,2,1,1" and "3,3,1,1" in the
		// result; entries are not sorted by their largest part.
		string fishCount8permu12 = "2,2,2,2";
		string fishCount8permu13 = "3,3,1,1";
		string fishCount8permu14 = "4,1,1,1,1";
		string fishCount8permu15 = "3,2,1,1,1";
		string fishCount8permu16 = "3,1,1,1,1,1";
		string fishCount8permu17 = "2,2,2,1,1";
		string fishCount8permu18 = "2,2,1,1,1,1";
		string fishCount8permu19 = "2,1,1,1,1,1,1";
		string fishCount8permu20 = "1,1,1,1,1,1,1,1";
		
		// Count 9 yields twenty-nine strings; within this group entries with different numbers of
		// parts are interleaved, for example "6,1,1,1" comes before "5,2,2".
		string fishCount9 = "9";
		string fishCount9permu1 = "8,1";
		string fishCount9permu2 = "7,2";
		string fishCount9permu3 = "6,3";
		string fishCount9permu4 = "5,4";
		string fishCount9permu5 = "7,1,1";
		string fishCount9permu6 = "6,2,1";
		string fishCount9permu7 = "6,1,1,1";
		string fishCount9permu8 = "5,2,2";
		string fishCount9permu9 = "5,3,1";
		string fishCount9permu10 = "5,2,1,1";
		string fishCount9permu11 = "5,1,1,1,1";
		string fishCount9permu12 = "4,4,1";
		string fishCount9permu13 = "4,3,2";
		string fishCount9permu14 = "4,2,2,1";
		string fishCount9permu15 = "4,3,1,1";
		string fishCount9permu16 = "4,2,1,1,1";
		string fishCount9permu17 = "4,1,1,1,1,1";
		string fishCount9permu18 = "3,3,2,1";
		string fishCount9permu19 = "3,2,2,2";
		string fishCount9permu20 = "3,3,1,1,1";
		string fishCount9permu21 = "3,2,2,1,1";
		string fishCount9permu22 = "3,2,1,1,1,1";
		string fishCount9permu23 = "3,1,1,1,1,1,1";
		string fishCount9permu24 = "2,2,2,2,1";
		string fishCount9permu25 = "2,2,2,1,1,1";
		string fishCount9permu26 = "2,2,1,1,1,1,1";
		string fishCount9permu27 = "2,1,1,1,1,1,1,1";
		string fishCount9permu28 = "1,1,1,1,1,1,1,1,1";

		// Count 10 yields the longest list, thirty-seven strings, and is the highest count the
		// switch handles.
		string fishCount10 = "10";
		string fishCount10permu1 = "9,1";
		string fishCount10permu2 = "8,2";
		string fishCount10permu3 = "7,3";
		string fishCount10permu4 = "6,4";
		string fishCount10permu5 = "5,5";
		string fishCount10permu6 = "8,1,1";
		string fishCount10permu7 = "7,2,1";
		string fishCount10permu8 = "7,1,1,1";
		string fishCount10permu9 = "6,2,2";
		string fishCount10permu10 = "6,3,1";
		string fishCount10permu11 = "6,2,1,1";
		string fishCount10permu12 = "6,1,1,1,1";
		string fishCount10permu13 = "5,4,1";
		string fishCount10permu14 = "5,3,2";
		string fishCount10permu15 = "5,3,1,1";
		string fishCount10permu16 = "5,2,1,1,1";
		string fishCount10permu17 = "5,1,1,1,1,1";
		string fishCount10permu18 = "4,3,3";
		string fishCount10permu19 = "4,3,2,1";
		string fishCount10permu20 = "4,3,1,1,1";
		string fishCount10permu21 = "4,2,1,1,1,1";
		string fishCount10permu22 = "4,1,1,1,1,1,1";
		string fishCount10permu23 = "3,3,3,1";
		string fishCount10permu24 = "3,3,2,2";
		string fishCount10permu25 = "3,3,2,1,1";
		string fishCount10permu26 = "3,3,1,1,1,1";
		string fishCount10permu27 = "3,2,2,2,1";
		string fishCount10permu28 = "3,2,2,1,1,1";
		string fishCount10permu29 = "3,2,1,1,1,1,1";
		string fishCount10permu30 = "3,1,1,1,1,1,1,1";
		string fishCount10permu31 = "2,2,2,2,2";
		string fishCount10permu32 = "2,2,2,2,1,1";
		string fishCount10permu33 = "2,2,2,1,1,1,1";
		string fishCount10permu34 = "2,2,1,1,1,1,1,1";
		string fishCount10permu35 = "2,1,1,1,1,1,1,1,1";
		string fishCount10permu36 = "1,1,1,1,1,1,1,1,1,1";

		// A fresh list per call; it stays empty unless a case below matches.
		ArrayList bubbleSizeList = new ArrayList ();
		// There is no default branch: an unmatched count skips every Add and goes straight to the
		// return.
		switch (_fishCount) 
		{
		case 1:
			bubbleSizeList.Add(fishCount1);
			break;
		case 2:
			bubbleSizeList.Add(fishCount2);
			bubbleSizeList.Add(fishCount2permu);
			break;
		case 3:
			bubbleSizeList.Add(fishCount3);
			bubbleSizeList.Add(fishCount3permu1);
			bubbleSizeList.Add(fishCount3permu2);
			break;
		case 4:
			bubbleSizeList.Add(fishCount4);
			bubbleSizeList.Add(fishCount4permu1);
			bubbleSizeList.Add(fishCount4permu2);
			bubbleSizeList.Add(fishCount4permu3);
			bubbleSizeList.Add(fishCount4permu4);
			break;
		case 5:
			bubbleSizeList.Add(fishCount5);
			bubbleSizeList.Add(fishCount5permu1);
			bubbleSizeList.Add(fishCount5permu2);
			bubbleSizeList.Add(fishCount5permu3);
			bubbleSizeList.Add(fishCount5permu4);
			bubbleSizeList.Add(fishCount5permu5);
			bubbleSizeList.Add(fishCount5permu6);
			break;
		case 6:
			bubbleSizeList.Add(fishCount6);
			bubbleSizeList.Add(fishCount6permu1);
			bubbleSizeList.Add(fishCount6permu2);
			bubbleSizeList.Add(fishCount6permu3);
			bubbleSizeList.Add(fishCount6permu4);
			bubbleSizeList.Add(fishCount6permu5);
			bubbleSizeList.Add(fishCount6permu6);
			bubbleSizeList.Add(fishCount6permu7);
			bubbleSizeList.Add(fishCount6permu8);
			bubbleSizeList.Add(fishCount6permu9);
			break;
		case 7:
			bubbleSizeList.Add(fishCount7);
			bubbleSizeList.Add(fishCount7permu1);
			bubbleSizeList.Add(fishCount7permu2);
			bubbleSizeList.Add(fishCount7permu3);
			bubbleSizeList.Add(fishCount7permu4);
			bubbleSizeList.Add(fishCount7permu5);
			bubbleSizeList.Add(fishCount7permu6);
			bubbleSizeList.Add(fishCount7permu7);
			bubbleSizeList.Add(fishCount7permu13);
			bubbleSizeList.Add(fishCount7permu8);
			bubbleSizeList.Add(fishCount7permu9);
			bubbleSizeList.Add(fishCount7permu10);
			bubbleSizeList.Add(fishCount7permu11);
			bubbleSizeList.Add(fishCount7permu12);
			break;
		case 8:
			bubbleSizeList.Add(fishCount8);
			bubbleSizeList.Add(fishCount8permu1);
			bubbleSizeList.Add(fishCount8permu2);
			bubbleSizeList.Add(fishCount8permu3);
			bubbleSizeList.Add(fishCount8permu4);
			bubbleSizeList.Add(fishCount8permu5);
			bubbleSizeList.Add(fishCount8permu6);
			bubbleSizeList.Add(fishCount8permu7);
			bubbleSizeList.Add(fishCount8permu8);
			bubbleSizeList.Add(fishCount8permu9);
			bubbleSizeList.Add(fishCount8permu10);
			bubbleSizeList.Add(fishCount8permu11);
			bubbleSizeList.Add(fishCount8permu12);
			bubbleSizeList.Add(fishCount8permu13);
			bubbleSizeList.Add(fishCount8permu14);
			bubbleSizeList.Add(fishCount8permu15);
			bubbleSizeList.Add(fishCount8permu16);
			bubbleSizeList.Add(fishCount8permu17);
			bubbleSizeList.Add(fishCount8permu18);
			bubbleSizeList.Add(fishCount8permu19);
			bubbleSizeList.Add(fishCount8permu20);
			break;
		// Each case adds only strings from its own group, so every returned string sums to
		// _fishCount.
		case 9:
			bubbleSizeList.Add(fishCount9);
			bubbleSizeList.Add(fishCount9permu1);
			bubbleSizeList.Add(fishCount9permu2);
			bubbleSizeList.Add(fishCount9permu3);
			bubbleSizeList.Add(fishCount9permu4);
			bubbleSizeList.Add(fishCount9permu5);
			bubbleSizeList.Add(fishCount9permu6);
			bubbleSizeList.Add(fishCount9permu7);
			bubbleSizeList.Add(fishCount9permu8);
			bubbleSizeList.Add(fishCount9permu9);
			bubbleSizeList.Add(fishCount9permu10);
			bubbleSizeList.Add(fishCount9permu11);
			bubbleSizeList.Add(fishCount9permu12);
			bubbleSizeList.Add(fishCount9permu13);
			bubbleSizeList.Add(fishCount9permu14);
			bubbleSizeList.Add(fishCount9permu15);
			bubbleSizeList.Add(fishCount9permu16);
			bubbleSizeList.Add(fishCount9permu17);
			bubbleSizeList.Add(fishCount9permu18);
			bubbleSizeList.Add(fishCount9permu19);
			bubbleSizeList.Add(fishCount9permu20);
			bubbleSizeList.Add(fishCount9permu21);
			bubbleSizeList.Add(fishCount9permu22);
			bubbleSizeList.Add(fishCount9permu23);
			bubbleSizeList.Add(fishCount9permu24);
			bubbleSizeList.Add(fishCount9permu25);
			bubbleSizeList.Add(fishCount9permu26);
			bubbleSizeList.Add(fishCount9permu27);
			bubbleSizeList.Add(fishCount9permu28);
			break;
		case 10:
			bubbleSizeList.Add(fishCount10);
			bubbleSizeList.Add(fishCount10permu1);
			bubbleSizeList.Add(fishCount10permu2);
			bubbleSizeList.Add(fishCount10permu3);
			bubbleSizeList.Add(fishCount10permu4);
			bubbleSizeList.Add(fishCount10permu5);
			bubbleSizeList.Add(fishCount10permu6);
			bubbleSizeList.Add(fishCount10permu7);
			bubbleSizeList.Add(fishCount10permu8);
			bubbleSizeList.Add(fishCount10permu9);
			bubbleSizeList.Add(fishCount10permu10);
			bubbleSizeList.Add(fishCount10permu11);
			bubbleSizeList.Add(fishCount10permu12);
			bubbleSizeList.Add(fishCount10permu13);
			bubbleSizeList.Add(fishCount10permu14);
			bubbleSizeList.Add(fishCount10permu15);
			bubbleSizeList.Add(fishCount10permu16);
			bubbleSizeList.Add(fishCount10permu17);
			bubbleSizeList.Add(fishCount10permu18);
			bubbleSizeList.Add(fishCount10permu19);
			bubbleSizeList.Add(fishCount10permu20);
			bubbleSizeList.Add(fishCount10permu21);
			bubbleSizeList.Add(fishCount10permu22);
			bubbleSizeList.Add(fishCount10permu23);
			bubbleSizeList.Add(fishCount10permu24);
			bubbleSizeList.Add(fishCount10permu25);
			bubbleSizeList.Add(fishCount10permu26);
			bubbleSizeList.Add(fishCount10permu27);
			bubbleSizeList.Add(fishCount10permu28);
			bubbleSizeList.Add(fishCount10permu29);
			bubbleSizeList.Add(fishCount10permu30);
			bubbleSizeList.Add(fishCount10permu31);
			bubbleSizeList.Add(fishCount10permu32);
			bubbleSizeList.Add(fishCount10permu33);
			bubbleSizeList.Add(fishCount10permu34);
			bubbleSizeList.Add(fishCount10permu35);
			bubbleSizeList.Add(fishCount10permu36);
			break;
		}
		// For _fishCount 2 the result has two elements, "2" and "1,1"; for 11 it has none.
		return bubbleSizeList;
	}
}
