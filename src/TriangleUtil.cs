/*
 * Reverses the winding order of a flat triangle index list by emitting each group of three indices
 * in reverse order; the byte, ushort and uint overloads widen to int and defer to the int version.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TriangleUtil
{
	public static IEnumerable<int> FlipTriangle(IEnumerable<byte> src)
	{
		return FlipTriangle(src.Select(x => (int)x));
	}

	public static IEnumerable<int> FlipTriangle(IEnumerable<ushort> src)
	{
		return FlipTriangle(src.Select(x => (int)x));
	}

	public static IEnumerable<int> FlipTriangle(IEnumerable<uint> src)
	{
		return FlipTriangle(src.Select(x => (int)x));
	}

	public static IEnumerable<int> FlipTriangle(IEnumerable<int> src)
	{
		var it = src.GetEnumerator();
		while (true)
		{
			if (!it.MoveNext())
			{
				yield break;
			}
			var i0 = it.Current;
			if (!it.MoveNext())
			{
				yield break;
			}
			var i1 = it.Current;
			// A trailing group of one or two indices is dropped, not emitted.
			if (!it.MoveNext())
			{
				yield break;
			}
			var i2 = it.Current;
			yield return i2;
			yield return i1;
			yield return i0;
		}
	}
}
