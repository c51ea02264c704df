using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace IxriLia.Connector
{

	/// <summary>
	/// The lightweight collection that provide thread-safe read, write and enumeration for any collections
	/// </summary>
	/// <typeparam name="T">The type of elements in the collection.</typeparam>
	public class ThreadSafeCollection<T>
	{
		/// <summary>
		/// One lock guards every access to the list; the list must never be touched outside it.
		/// </summary>
		private readonly ReaderWriterLockSlim _RWLock = new ReaderWriterLockSlim(LockRecursionPolicy.NoRecursion);
		private readonly List<T> _innerList = new List<T>();

		/// <summary>
		/// Gets the number of elements contained in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				_RWLock.EnterReadLock();
				try
				{
					return _innerList.Count;
				}
				finally
				{
					_RWLock.ExitReadLock();
				}
			}
		}

		/// <summary>
		/// Adds an item to the <see cref="ThreadSafeCollection{T}"/>.
		/// </summary>
		/// <param name="item">The object to add to the <see cref="ThreadSafeCollection{T}"/>.</param>
		public void Add(T item)
		{
			_RWLock.EnterWriteLock();
			try
			{
				_innerList.Add(item);
			}
			finally
			{
				_RWLock.ExitWriteLock();
			}
		}

		/// <summary>
		/// Adds the elements of the specified collection to the end of the <see cref="ThreadSafeCollection{T}"/>.
		/// </summary>
		/// <param name="collection">The collection whose elements should be added.</param>
		public void AddRange(IEnumerable<T> collection)
		{
			_RWLock.EnterWriteLock();
			try
			{
				_innerList.AddRange(collection);
			}
			finally
			{
				_RWLock.ExitWriteLock();
			}
		}


		/// <summary>
		/// Removes all elements from the <see cref="ThreadSafeCollection{T}"/>.
		/// </summary>
		public void Clear()
		{
			_RWLock.EnterWriteLock();
			try
			{
				_innerList.Clear();
			}
			finally
			{
				_RWLock.ExitWriteLock();
			}
		}

		/// <summary>
		/// Determines whether an element is in the <see cref="ThreadSafeCollection{T}"/>.
		/// </summary>
		/// <param name="item">The item to locate in the <see cref="ThreadSafeCollection{T}"/></param>
		/// <returns>true if item is found in the <see cref="ThreadSafeCollection{T}"/>; otherwise, false.</returns>
		public bool Contains(T item)
		{
			_RWLock.EnterReadLock();
			try
			{
				return _innerList.Contains(item);
			}
			finally
			{
				_RWLock.ExitReadLock();
			}
		}


		/// <summary>
		/// Removes the first occurrence of a specific object from the <see cref="ThreadSafeCollection{T}"/>.
		/// </summary>
		/// <param name="item">The object to remove from the <see cref="ThreadSafeCollection{T}"/>. The value can be null for reference types.</param>
		/// <returns>true if item is successfully removed; otherwise, false. This method also returns false if item was not found in the <see cref="ThreadSafeCollection{T}"/>.</returns>
		public bool Remove(T item)
		{
			_RWLock.EnterWriteLock();
			try
			{
				return _innerList.Remove(item);
			}
			finally
			{
				_RWLock.ExitWriteLock();
			}
		}


		/// <summary>
		/// Adds or replaces the element in the collection.
		/// </summary>
		/// <param name="item">The item will be added or replaced in the collection.</param>
		/// <param name="predicate">A function to test each element for a condition.</param>
		public void AddOrUpdate(T item, System.Func<T, bool> predicate)
		{
			// The predicate runs while the write lock is held, and the lock forbids recursion, so
			// a predicate that calls back into this collection throws LockRecursionException.
			_RWLock.EnterWriteLock();
			try
			{
				// The predicate must match at most one element; SingleOrDefault throws
				// InvalidOperationException on two or more matches, and the list is left unchanged
				// because the throw comes before any write.
				var oldValue = _innerList.SingleOrDefault(predicate);
				if (_innerList.Any(predicate))
				{
					// IndexOf finds the first element equal to the match by the default equality
					// comparer, which may be a different element if two elements compare equal.
					int index = _innerList.IndexOf(oldValue);
					if (index != -1)
						_innerList[index] = item;
				}
				else
					_innerList.Add(item);
			}
			finally
			{
				_RWLock.ExitWriteLock();
			}
		}


		/// <summary>
		/// Adds or replaces the element in the collection.
		/// </summary>
		/// <param name="item">The item will be added or replaced in the collection.</param>
		/// <param name="oldValue">The old value replaced by the new element.</param>
		/// <param name="predicate">A function to test each element for a condition.</param>
		public void AddOrUpdate(T item, out T oldValue, System.Func<T, bool> predicate)
		{
			_RWLock.EnterWriteLock();
			try
			{
				// The out value receives the replaced element, or default(T) when nothing matched
				// and the item was appended.
				oldValue = _innerList.SingleOrDefault(predicate);
				if (_innerList.Any(predicate))
				{
					int index = _innerList.IndexOf(oldValue);
					if (index != -1)
						_innerList[index] = item;
				}
				else
					_innerList.Add(item);
			}
			finally
			{
				_RWLock.ExitWriteLock();
			}
		}

		/// <summary>
		/// Returns the only element of the collection.
		/// </summary>
		/// <param name="predicate">A function to test an element for a condition.</param>
		public T SingleOrDefault(System.Func<T, bool> predicate)
		{
			// The predicate runs under the read lock, so it must not call back into this
			// collection or it throws LockRecursionException.
			_RWLock.EnterReadLock();
			try
			{
				return _innerList.SingleOrDefault(predicate);
			}
			finally
			{
				_RWLock.ExitReadLock();
			}
		}

		/// <summary>
		/// Filters a collection of values based on a predicate.
		/// </summary>
		/// <param name="predicate">A function to test an element for a condition.</param>
		public IEnumerable<T> Where(System.Func<T, bool> predicate)
		{
			_RWLock.EnterReadLock();
			try
			{
				// ToArray copies the matches while the lock is held; a lazy Where would be
				// enumerated after the lock is released, racing with writers.
				return _innerList.Where(predicate).ToArray();
			}
			finally
			{
				_RWLock.ExitReadLock();
			}
		}


		/// <summary>
		/// Copies the elements stored in the <see cref="ThreadSafeCollection{T}"/> to a new array.
		/// </summary>
		/// <returns>A new array containing a snapshot of elements copied from the <see cref="ThreadSafeCollection{T}"/>.</returns>
		public T[] ToArray()
		{
			_RWLock.EnterReadLock();
			try
			{
				// The array is a snapshot, so later changes to the collection do not show in it
				// and enumerating it needs no lock.
				return _innerList.ToArray();
			}
			finally
			{
				_RWLock.ExitReadLock();
			}
		}

		/// <summary>
		/// Copies the elements stored in the <see cref="ThreadSafeCollection{T}"/> to a new <see cref="List{T}"/>.
		/// </summary>
		/// <returns>A new <see cref="List{T}"/> containing a snapshot of elements copied from the <see cref="ThreadSafeCollection{T}"/>.</returns>
		public List<T> ToList()
		{
			_RWLock.EnterReadLock();
			try
			{
				return _innerList.ToList();
			}
			finally
			{
				_RWLock.ExitReadLock();
			}
		}

		~ThreadSafeCollection()
		{
			if (_RWLock != null)
				_RWLock.Dispose();
		}
	}

	/// <summary>
	/// Helper methods for comparing objects.
	/// </summary>
	public static class CollectionHelper
	{
		/// <summary>
		/// Compares via reflection if two objects are the same or not, optionally ignoring a set of property names.
		/// </summary>
		/// <param name="self"> Current object to compare, destination object can be the type an inherited type </param>
		/// <param name="to"> Destination object to compare against </param>
		/// <param name="ignore"> Optional parameter pass in as many strings to ignore during comparison </param>
		public static bool PublicInstancePropertiesEqual<T>(this T self, T to, params string[] ignore) where T : class
		{
			if (self != null && to != null)
			{
				// Properties come from the static type T, so properties declared only on a derived
				// runtime type are not compared.
				var type = typeof(T);
				var ignoreList = new List<string>(ignore);
				var unequalProperties =
					from pi in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
					where !ignoreList.Contains(pi.Name)
					let selfValue = type.GetProperty(pi.Name).GetValue(self, null)
					let toValue = type.GetProperty(pi.Name).GetValue(to, null)
					where selfValue != toValue && (selfValue == null || !selfValue.Equals(toValue))
					select selfValue;
				// Any stops at the first unequal property, and an empty sequence means all
				// compared properties are equal.
				return !unequalProperties.Any();
			}
			// Reached when either side is null: true only when both are null.
			return self == to;
		}
	}
}
