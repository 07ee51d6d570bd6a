/*
 * Contains only a private Share method with an empty body.
 */
using UnityEngine;

public class TwitterShare {

	void Share()
	{
	}
}
