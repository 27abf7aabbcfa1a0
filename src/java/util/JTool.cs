using System;

namespace java.util
{
	/// <summary>
	/// Stands for Java's rectangular array creation (new int[a][b]) on jagged arrays.
	/// </summary>
	public static class JTool
	{
		/// <summary>
		/// MakeArray&lt;long[][][]&gt;(2, 2, 6) is new long[2][2][6] with every level filled.
		/// </summary>
		public static T MakeArray<T>(params int[] dims)
		{
			return (T)(object)Make(typeof(T), dims, 0);
		}

		private static Array Make(Type type, int[] dims, int level)
		{
			Type element = type.GetElementType();
			Array a = Array.CreateInstance(element, dims[level]);
			if (level + 1 < dims.Length)
			{
				for (int i = 0; i < a.Length; i++)
				{
					a.SetValue(Make(element, dims, level + 1), i);
				}
			}
			return a;
		}
	}
}
