/*
 * A typed list of RemoteIoFindInfo built on CollectionBase. Its wrappers cast entries to and from
 * RemoteIoFindInfo.
 */
using System;

namespace Agilent.TMFramework.Connectivity
{
	public class RemoteIoFindInfoCollection : System.Collections.CollectionBase
	{
		public RemoteIoFindInfo this[int index]
		{
			// Reading an index outside 0 to Count-1 throws an ArgumentOutOfRangeException from the
			// underlying list.
			get { return ((RemoteIoFindInfo)List[index]); }
			set { List[index] = value; }
		}

		public int Add(RemoteIoFindInfo value)
		{
			return (List.Add(value));
		}
		public int IndexOf(RemoteIoFindInfo value)
		{
			return (List.IndexOf(value));
		}

		public void Insert(int index, RemoteIoFindInfo value)
		{
			List.Insert(index, value);
		}

		public void Remove(RemoteIoFindInfo value)
		{
			List.Remove(value);
		}

		public bool Contains(RemoteIoFindInfo value)
		{
			return (List.Contains(value));
		}

		protected override void OnValidate(Object value)
		{
			// Compares the exact runtime type, so even a subclass of RemoteIoFindInfo is rejected
			// with ArgumentException.
			if (value.GetType() != typeof(RemoteIoFindInfo))
				throw new ArgumentException("value must be of type RemoteIoFindInfo.", "value");
		}

	} // end class RemoteIoFindInfoCollection 
} // end namespace Agilent.TMFramework.Connectivity 
