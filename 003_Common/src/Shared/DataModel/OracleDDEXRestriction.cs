// Moved here from CodeObjUtils.cs, which cannot be built before the SQL*Plus engine; DataModelConnection uses it.
namespace Oracle.Tools.Shared.DataModel
{
	#region OracleDDEXRestriction class

	/// <summary>
	/// Represents a restriction to apply to a collection retrieval.  This class contains a member
	/// indicating the type of restriction, along with a member holding the to-be-applied restriction.
	/// </summary>
	/// <seealso cref="OracleDDEXRestrictionType"/>
	public class OracleDDEXRestriction
	{
        /// <summary>
        /// Type of the restriction
        /// </summary>
        public OracleDDEXRestrictionType m_vRestrictionType;

        /// <summary>
        /// Specific restriction object
        /// </summary>
        public object m_vRestriction;

        /// <summary>
		/// Constructs a restriction using the specified restriction type and restriction object.
		/// </summary>
		/// <param name="type">The type of the restriction.</param>
		/// <param name="restriction">The restriction object.</param>
		public OracleDDEXRestriction(OracleDDEXRestrictionType type, object restriction)
		{
            m_vRestrictionType = type;
            m_vRestriction      = restriction;
		}

	}

	#endregion OracleDDEXRestriction class
}
