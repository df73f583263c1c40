namespace Oracle.Tools.Shared.DataTypes
{
	/// <summary>
	/// The attributes of a built-in type: whether its declaration takes a size or a precision, and its kind.
	/// (Moved here from CodeObjUtils.cs, whose namespace has no user of it.)
	/// </summary>
	internal struct TypeProperties
	{
        /// <summary>
        /// No table entry sets both SizeType and PrecisionType. Were both set, the generator would
        /// use only the size.
        /// </summary>
        internal bool SizeType;
        internal bool PrecisionType;
        internal TypeInfo Type;

		internal TypeProperties(bool size, bool precision, TypeInfo typeInfo)
		{
			SizeType		= size;
			PrecisionType	= precision;
			Type			= typeInfo;
		}
	}
}
