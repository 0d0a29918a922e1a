/*
 * Swaps the Spine skeleton shown on this object to the one chosen by an index, then moves the
 * object to a local position set for that index.
 */
using Spine.Unity;
using UnityEngine;

public class Illust : MonoBehaviour
{
	public SkeletonAnimation skeletonAnimation;

	public SkeletonDataAsset[] skeletonData = new SkeletonDataAsset[12];

	public void Awake()
	{
		skeletonAnimation = GetComponent<SkeletonAnimation>();
	}

	/// <summary>
	/// Assigning the new data asset must come before Initialize(true), which rebuilds the skeleton
	/// from it. npc_num indexes the twelve-slot array, so it must lie from 0 to 11.
	/// </summary>
	public void Trans(int npc_num)
	{
		skeletonAnimation.skeletonDataAsset = skeletonData[npc_num];
		skeletonAnimation.Initialize(true);
		// Index 10 has no case, so that skeleton keeps whatever local position the object had
		// before.
		switch (npc_num)
		{
		case 0:
			transform.localPosition = new Vector3(3.37f, -5.85f, -0.5f);
			break;
		case 1:
			transform.localPosition = new Vector3(3.37f, -8f, -0.5f);
			break;
		case 2:
			transform.localPosition = new Vector3(3.5f, -8.7f, -0.5f);
			break;
		case 3:
			transform.localPosition = new Vector3(3.8f, -7f, -0.5f);
			break;
		case 4:
			transform.localPosition = new Vector3(3.37f, -8.5f, -0.5f);
			break;
		case 5:
			transform.localPosition = new Vector3(3.82f, -7.75f, -0.5f);
			break;
		case 6:
			transform.localPosition = new Vector3(4.24f, -8.57f, -0.5f);
			break;
		case 7:
			transform.localPosition = new Vector3(3.86f, -7.81f, -0.5f);
			break;
		case 8:
			transform.localPosition = new Vector3(4.08f, -7.81f, -0.5f);
			break;
		case 9:
			transform.localPosition = new Vector3(3.61f, -2.86f, -0.5f);
			break;
		case 11:
			transform.localPosition = new Vector3(3.92f, -7.81f, -0.5f);
			break;
		}
	}
}
