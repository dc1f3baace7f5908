/*
 * Finds which sides of an axis-aligned box a 2D contact point touches or lies beyond, returning
 * them combined as ContactDirection flags.
 */
using UnityEngine;

public static class ContactHelper
{
	public static ContactDirection GetContactDirection(this Bounds bounds, Vector2 contactPoint)
	{
		ContactDirection direction = ContactDirection.None;
		// ClosestPoint clamps the point into the box, so a point left of it lands exactly on
		// min.x. A point inside comes back unchanged and usually gives None, while a corner sets
		// two flags.
		Vector2 closestPoint = bounds.ClosestPoint(contactPoint);

		if(closestPoint.x == bounds.min.x)
		{
			FlagsHelper.Set(ref direction, ContactDirection.Left);
		}

		if(closestPoint.x == bounds.max.x)
		{
			FlagsHelper.Set(ref direction, ContactDirection.Right);
		}

		if(closestPoint.y == bounds.min.y)
		{
			FlagsHelper.Set(ref direction, ContactDirection.Down);
		}

		if(closestPoint.y == bounds.max.y)
		{
			FlagsHelper.Set(ref direction, ContactDirection.Top);
		}

		return direction;
	}
}
