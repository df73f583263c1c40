// Moved here from CodeObjUtils.cs, which cannot be built before the SQL*Plus engine; DataModelConnection uses it.
namespace Oracle.Tools.Shared.DataModel
{
	#region DataFetchedInfo

	/// <summary>
	/// Type-safe enumeration of various types of metadata that can be fetched or refetched.
	/// Not all of the available options are supported for DDEX managed provider
	/// </summary>
	internal class DataFetchedInfo
	{        
        private bool m_bObjectsFetched;
        private bool m_bObjectNamesFetched;
        private bool m_bDependenciesFetched;        
        private bool m_bDebugFlagsFetched;

        internal bool Objects
        {
            get { return m_bObjectsFetched; }
            set { m_bObjectsFetched = value; }
        }

        internal bool ObjectNames
        {
            get { return m_bObjectNamesFetched; }
            set { m_bObjectNamesFetched = value; }
        }

        internal bool Dependencies
        {
            get { return m_bDependenciesFetched; }
            set { m_bDependenciesFetched = value; }
        }

        internal bool DebugFlags
        {
            get { return m_bDebugFlagsFetched; }
            set { m_bDebugFlagsFetched = value; }
        }

        internal bool IsFetched(DataToFetch dataToFetch)
        {
            bool bRet = false;
            switch (dataToFetch)
            {
                case DataToFetch.Objects:
                    bRet = m_bObjectsFetched;
                    break;
                case DataToFetch.ObjectNames:
                    bRet = m_bObjectNamesFetched;
                    break;
                case DataToFetch.Dependencies:
                    bRet = m_bDependenciesFetched;
                    break;
                case DataToFetch.DebugFlags:
                    bRet = m_bDebugFlagsFetched;
                    break;
                default:
                    break;
            }
            return bRet;
        }
	}

	#endregion DataFetchedInfo
}
