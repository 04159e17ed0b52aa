namespace Quadato.Utils.Resources
{
	///<summary>
	/// ResourceVariable simplifies access to variables managed by ResourceManager.
	/// It can be used in compile where a string is expected, eg Ewp.Log.Error(XY.SAMPLE.S1,...).
	///</summary>
	public class ResourceVariable
	{

		public static ResourceVariable Empty
		{
			get { return _empty; }
		}
		/// <summary>
		/// This is shared by all callers, and its lookup is made with an empty id.
		/// </summary>
		private static ResourceVariable _empty = new ResourceVariable(string.Empty, string.Empty);


		private string _value = string.Empty;

		public ResourceVariable(string id, string sDefault)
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
		/// The string representation of the current ResourceVariable instance.
		/// </summary>
		/// <returns>A string representation of the current ResourceVariable instance that is managed by the ResourceManager configured by the user (or the default one), or <see cref="string.Empty"/> if no string for the current ResourceVariable instance is found.</returns>
		/// <seealso cref="ResourceVariable.op_Implicit"/>
		public override string ToString()
		{
			// An empty value marks "not yet looked up", so a missing or empty value is fetched
			// again on every call. A non-empty value is cached for the life of the instance.
			if (_value.Length == 0)
			{
				_value = ResourceManager.Instance.GetVariable(this);
				if (_value == null) _value = string.Empty;
			}
			return _value;
		}

		///<summary>
		/// Converts a ResourceVariable instance to a string containing its value.
		/// </summary>
		/// <returns>A string representation of the specified ResourceVariable instance that is managed by the ResourceManager configured by the user (or the default one), or <see cref="string.Empty"/> if no string for the ResourceVariable instance is found.</returns>
		/// <seealso cref="ResourceVariable.ToString"/>
		///<param name="r">A string representation/ID of the ResourceVariable.</param>
		///<remarks>
		/// No new instances are created here, just the corresponding string instance is returned. This makes the use of constants
		/// of type ResourceVariable in code quite efficient.
		/// </remarks>
		public static implicit operator string(ResourceVariable r)
		{
			// Same lookup and caching as ToString, so keep both in step. A null r throws a
			// NullReferenceException.
			if (r._value.Length == 0)
			{
				r._value = ResourceManager.Instance.GetVariable(r);
				if (r._value == null) r._value = string.Empty;
			}
			return r._value;
		}
		private string _id;
		private string _default;
	}
}
