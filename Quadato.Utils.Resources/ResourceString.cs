using System;

namespace Quadato.Utils.Resources
{
	///<summary>
	/// RessourceString simplifies access to strings managed by ResourceManager.
	/// It can be used in compile where a string is expected, eg Ewp.Log.Error(XY.SAMPLE.S1,...).
	///</summary>
	public class ResourceString
	{
		public static ResourceString Empty
		{
			get { return _empty; }
		}
		/// <summary>
		/// This is shared by all callers, and its lookup is made with an empty id.
		/// </summary>
		private static ResourceString _empty = new ResourceString("", "");
		private string _value = "";


		public ResourceString(string id, string sDefault)
		{
			_id = id;
			_default = sDefault;
		}

		/// <summary>
		/// The ID instance.
		/// </summary>
		public string Id
		{
			get { return _id; }
		}
		/// <summary>
		/// The default instance.
		/// </summary>
		public string Default
		{
			get { return _default; }
		}

		/// <summary>
		/// The string representation of the current ResourceString instance.
		/// </summary>
		/// <returns>A string representation of the current ResourceString instance that is managed by the ResourceManager configured by the user (or the default one), or <see cref="string.Empty"/> if no string for the current ResourceString instance is found.</returns>
		/// <seealso cref="ResourceString.op_Implicit"/>
		public override string ToString()
		{
			// An empty value marks "not yet looked up", so a missing or empty translation is
			// fetched again on every call. A non-empty value is kept for the life of the instance,
			// so a later language change does not affect it.
			if (_value.Length == 0)
			{
				_value = ResourceManager.Instance.GetString(this);
				if (_value == null) _value = string.Empty;
			}
			return _value;
		}

		///<summary>
		/// Converts a ResourceString instance to a string containing its value.
		/// </summary>
		/// <returns>A string representation of the specified ResourceString instance that is managed by the ResourceManager configured by the user (or the default one), or <see cref="string.Empty"/> if no string for the ResourceString instance is found.</returns>
		/// <seealso cref="ResourceString.ToString"/>
		///<param name="r">A string representation/ID of the Resource.</param>
		///<remarks>
		/// No new instances are created here, just the corresponding string instance is returned. This makes the use of constants
		/// of type ResourceString in code quite efficient.
		/// </remarks>
		public static implicit operator string(ResourceString r)
		{
			// Same lookup and caching as ToString, so keep both in step. A null r throws a
			// NullReferenceException.
			if (r._value.Length == 0)
			{
				r._value = ResourceManager.Instance.GetString(r);
				if (r._value == null) r._value = string.Empty;
			}
			return r._value;
		}
		private string _id;
		private string _default;

		/// <summary>Extracts the last part from an id string.</summary>
		/// <param name="id">The id to be cut.</param>
		/// <returns>The substring after the last dot ('.') or the string if there is no dot.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="id"/> is <c>null</c>.</exception>
		public static string FindLastString(string id)
		{
			if (id == null) throw new ArgumentNullException("id");
			string s = id;
			int last = s.LastIndexOf('.');
			// "A.B.C" gives "C", "ABC" gives "ABC", and "A.B." gives "A.B." because a trailing dot
			// leaves nothing after it.
			if (last == -1 || last == s.Length - 1) return s;
			else return s.Substring(last + 1);
		}
	}
}
