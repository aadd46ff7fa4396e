/*
 * Options for where scroll view content is pivoted and along which axes it may scroll.
 */
using UnityEngine;


public enum AGScrollViewContentPivot
{
	AGScrollViewContentCenter,
	AGScrollViewContentTopLeft,
}
public enum AGScrollViewScrollType
{
	AGScrollViewScrollTypeVertical,
	AGScrollViewScrollTypeHorizontal,
	AGScrollViewScrollTypeBoth,
	AGScrollViewScrollTypeNone,
}
