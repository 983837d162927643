/*
 * MonoBehaviour with an explicit empty parameterless constructor and no other members.
 */
using UnityEngine;

public class PhotoPrizes : MonoBehaviour
{
	public PhotoPrizes()
	{

	}
}
