/*
 * Casts an object array to a typed array. Entries that are null or fail the cast are dropped, and
 * the result shrinks to fit.
 */
using System;

public static class ObjectArrayExtensions {
	public static T[] As<T>(this object[] myArr) {
		T[] toReturn = new T[myArr.Length];
		int length = toReturn.Length;
		int nullCnt = 0;
		for (var i = 0; i < length; i++) {
			try {
				// Writing at i - nullCnt packs the surviving items forward; for example, {1, null,
				// 2} as int gives {1, 2}.
				toReturn [i - nullCnt] = ConvertTo<T> (myArr [i]);
			} catch {
				nullCnt++;
			}
		}
		if (nullCnt > 0) {
			Array.Resize (ref toReturn, length - nullCnt);
		}
		return toReturn;
	}

	static T ConvertTo<T>(object obj) {
		if (obj != null) {
			return (T)obj;
		}
		throw new System.NullReferenceException ("Can't convert!");
	}
}
