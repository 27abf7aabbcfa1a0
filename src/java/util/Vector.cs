using System.Collections.Generic;

namespace java.util
{
	/// <summary>
	/// Java's Vector&lt;T&gt;: a growable list with Java's method names and argument orders.
	/// </summary>
	public class Vector<T>
	{
		private readonly List<T> list_ = new List<T>();

		public void AddElement(T o)
		{
			list_.Add(o);
		}

		public T ElementAt(int index)
		{
			return list_[index];
		}

		public int Size()
		{
			return list_.Count;
		}

		public T FirstElement()
		{
			return list_[0];
		}

		public T LastElement()
		{
			return list_[list_.Count - 1];
		}

		/// <summary>
		/// Inserts before index; index == Size() appends.
		/// </summary>
		public void InsertElementAt(T o, int index)
		{
			list_.Insert(index, o);
		}

		public void RemoveElementAt(int index)
		{
			list_.RemoveAt(index);
		}

		public void RemoveAllElements()
		{
			list_.Clear();
		}

		/// <summary>
		/// Java order: the element first, then the index it replaces.
		/// </summary>
		public void SetElementAt(T o, int index)
		{
			list_[index] = o;
		}
	}

	/// <summary>
	/// Java's raw Vector: elements are objects.
	/// </summary>
	public class Vector : Vector<object>
	{
	}
}
