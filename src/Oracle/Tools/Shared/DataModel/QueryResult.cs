/*
 * Finds rows in a sorted DataView by the values of its leading sort columns and exposes the
 * matches as a result that is walked lazily. Create picks the strategy. No keys yields every row.
 * Fewer keys than sort columns uses a binary search for the first match, then walks forward while
 * rows keep matching. Keys covering the sort use DataView.FindRows for a single row. When the last
 * key column differs from the last sort column, the other keys are searched and those rows are
 * scanned for the last value. A filter subclass adds one column test on top of the key match. Each
 * result keeps a cursor (m_index), the view count last seen (m_count) and a cached first-match
 * position (m_hint), and every enumeration runs on a Clone so these are not disturbed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace Oracle.Tools.Shared.DataModel
{
	public class QueryResult : IEnumerable<DataRowView>, IEnumerable
	{
		protected DataView m_dataView;
		protected int m_count;
		/// <summary>
		/// Cursor into m_dataView that holds the next position GetNext examines.
		/// </summary>
		protected int m_index;
		protected object[] m_sortKeys;
		protected string[] m_sortKeyColumns;
		/// <summary>
		/// Position of the first matching row from the last search, or -1 when unknown;
		/// GetIndexOfFirst reuses it while it is still valid.
		/// </summary>
		protected int m_hint;

		protected QueryResult() : this(null, null) { } // Used by Clone methods.

		internal QueryResult(DataView dataView, object[] sortKeys)
			: this(dataView, sortKeys, null)
		{
		}

		internal QueryResult(DataView dataView, object[] sortKeys, string[] sortKeyColumns)
		{
			m_dataView = dataView;
			m_count = 0;
			m_index = 0;

			// With no keys the view may be null, because the Clone constructors pass null, so this
			// branch doesn't read it.
			if (sortKeys == null)
			{
				m_sortKeys = new object[0];
				m_sortKeyColumns = new string[0];
			}
			else
			{
				m_sortKeys = new object[sortKeys.Length];
				sortKeys.CopyTo(m_sortKeys, 0);

				// Column names default to the first N entries of the view's Sort string. Example:
				// Sort "OWNER, NAME" with one key gives ["OWNER"]. There must be no more keys than
				// sort columns.
				if (sortKeyColumns == null)
				{
					// Trim each column name from dataView.Sort and set it in m_sortKeyColumns.
					string[] sortColumns = m_dataView.Sort.Split(',');
					m_sortKeyColumns = new string[sortKeys.Length];
					for (int i = 0; i < sortKeys.Length; i++)
					{
						m_sortKeyColumns[i] = sortColumns[i].Trim();
					}
				}
				else
				{
					m_sortKeyColumns = new string[sortKeyColumns.Length];
					sortKeyColumns.CopyTo(m_sortKeyColumns, 0);
				}
			}
			m_hint = -1;
		}

		internal static QueryResult Create(DataView dataView, object[] sortKeys)
		{
			return Create(dataView, sortKeys, null);
		}

		internal static QueryResult Create(DataView dataView, object[] sortKeys, string[] sortKeyColumns)
		{
			QueryResult queryResult = null;

			// No column name parameters have been supplied.
			if (sortKeys == null || sortKeys.Length == 0)
			{
				queryResult = new QueryResultAll(dataView);
			}
			else
			{
				// Example with Sort "OWNER, NAME": one key gives the prefix-search QueryResult.
				// Two keys with columns null or [OWNER, NAME] give QueryResultSingle. Two keys
				// with columns [OWNER, ID] give QueryResultSingleAltKey.
				string[] sortColumns = dataView.Sort.Split(',');
				if (sortKeys.Length < sortColumns.Length)
				{
					queryResult = new QueryResult(dataView, sortKeys, sortKeyColumns);
				}
				else
				{
					string lastSortColumn = null;
					if (sortKeyColumns == null || sortKeyColumns.Length == 0)
					{
						queryResult = new QueryResultSingle(dataView, sortKeys, sortKeyColumns);
					}
					else
					{
						// The key column at the last sort position decides the class. If it names
						// the last sort column the full-key lookup applies; otherwise the last key
						// is treated as an alternative column.
						string lastKeyColumn = sortKeyColumns[sortColumns.Length - 1];
						lastSortColumn = sortColumns[sortColumns.Length - 1].Trim();

						if (lastKeyColumn.Equals(lastSortColumn))
						{
							queryResult = new QueryResultSingle(dataView, sortKeys, sortKeyColumns);
						}
						else
						{
							queryResult = new QueryResultSingleAltKey(dataView, sortKeys, sortKeyColumns);
						}
					}
				}
			}

			return queryResult;
		}

		/// <summary>
		/// Counts by enumerating a clone, so it walks all matching rows and leaves this object's
		/// cursor untouched.
		/// </summary>
		public virtual int Count
		{
			get
			{
				int count = 0;
				foreach (DataRowView drv in this)
				{
					count++;
				}

				return count;
			}
		}

		public int ColumnCount
		{
			get
			{
				if (m_dataView != null)
				{
					return m_dataView.Table.Columns.Count;
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Returns 0, not -1, when there is no view.
		/// </summary>
		public int GetColumnIndex(string name)
		{
			if (m_dataView != null)
			{
				return m_dataView.Table.Columns.IndexOf(name);
			}
			else
			{
				return 0;
			}
		}

		public string GetColumnName(int index)
		{
			if (m_dataView != null)
			{
				return m_dataView.Table.Columns[index].ColumnName;
			}
			else
			{
				return null;
			}
		}

		public System.Type GetColumnDataType(int index)
		{
			if (m_dataView != null)
			{
				return m_dataView.Table.Columns[index].DataType;
			}
			else
			{
				return null;
			}
		}

		public int GetColumnMaxLength(int index)
		{
			if (m_dataView != null)
			{
				return m_dataView.Table.Columns[index].MaxLength;
			}
			else
			{
				return 0;
			}
		}


		public DataView DataView
		{
			get
			{
				return m_dataView;
			}
		}

		public object[] SortKeys
		{
			get
			{
				return m_sortKeys;
			}
		}

		public string[] SortKeyColumns
		{
			get
			{
				return m_sortKeyColumns;
			}
		}

		/// <summary>
		/// Copies the schema, then imports only the matching rows; the source table is not changed.
		/// </summary>
		public virtual DataTable GetDataTable()
		{
			DataTable dataTable = m_dataView.Table.Clone();

			foreach (DataRowView drv in this)
			{
				DataRow row = drv.Row;
				dataTable.ImportRow(row);
			}

			return dataTable;
		}

		/// <summary>
		/// Also sets m_index to the first match, so a following GetNext returns that row.
		/// </summary>
		public virtual bool HasRows()
		{
			m_index = GetIndexOfFirst();

			if ((m_index >= 0) && (m_index < m_count))
			{
				// There is at least one row that matches the search keys.
				return true;
			}
			else
			{
				// No rows match the search keys.
				return false;
			}
		}

		/// <summary>
		/// Leaves m_index one past the returned row so GetNext continues from there.
		/// </summary>
		public virtual DataRowView GetFirst()
		{
			// Get the index of the first that matches the search keys.
			m_index = GetIndexOfFirst();

			if ((m_index >= 0) && (m_index < m_count))
			{
				return m_dataView[m_index++];
			}

			return null;
		}

		/// <summary>
		/// Matching rows are contiguous in sort order, so the first row that doesn't match ends the
		/// run. m_index is then pushed to m_count so later calls return null at once.
		/// </summary>
		public virtual DataRowView GetNext()
		{
			if ((m_index >= 0) && (m_index < m_count))
			{
				DataRowView drv = m_dataView[m_index];
				if (Matches(drv))
				{
					m_index++;
					return drv;
				}
				else
				{
					m_index = m_count; // Force loop to terminate.
				}
			}

			return null;
		}

		/// <summary>
		/// index counts from the first match. Example: a first match at view position 4 and index 2
		/// reads position 6, which must still match the keys or IndexOutOfRangeException is thrown.
		/// </summary>
		public virtual DataRowView this[int index]
		{
			get
			{
				// Get the index of the first matching row.
				int offset = GetIndexOfFirst();

				if ((offset >= 0) && (index >= 0) && (index + offset < m_dataView.Count))
				{
					DataRowView drv = m_dataView[index + offset];
					if (Matches(drv))
					{
						return drv;
					}
					else
					{
						throw new IndexOutOfRangeException();
					}
				}
				else
				{
					throw new IndexOutOfRangeException();
				}
			}
		}

		public IEnumerator<DataRowView> GetEnumerator()
		{
			// Enumerates a clone so iterating moves neither this object's cursor nor its hint.
			return new QueryResultEnumerator(this.Clone());
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		// Create a clone of this object.
		public virtual QueryResult Clone()
		{
			QueryResult that = new QueryResult();
			CopyTo(that);
			return that;
		}

		// The objevt that parameter must be an instance created by Clone.
		public virtual void CopyTo(QueryResult queryResult)
		{
			// The DataView is shared between the copies, while the key arrays are copied into new
			// arrays, so the clone's cursor and hint move independently.
			queryResult.m_dataView = this.m_dataView;
			queryResult.m_count = this.m_count;
			queryResult.m_index = this.m_index;
			queryResult.m_sortKeys = new object[this.m_sortKeys.Length];
			this.m_sortKeys.CopyTo(queryResult.m_sortKeys, 0);
			queryResult.m_sortKeyColumns = new string[this.m_sortKeyColumns.Length];
			this.m_sortKeyColumns.CopyTo(queryResult.m_sortKeyColumns, 0);
			queryResult.m_hint = this.m_hint;
		}

		/// <summary>
		/// ToList collects the matches before any row is deleted, because deleting changes the view
		/// being enumerated. Accepting each row first makes Delete mark it Deleted even if it was
		/// newly added. The final table AcceptChanges then removes all of them, and the cursor
		/// state is reset.
		/// </summary>
		internal virtual void Clear()
		{
			// Mark each row for deletion.
			foreach (DataRowView drv in this.ToList())
			{
				DataRow row = drv.Row;
				row.AcceptChanges();
				row.Delete();
			}
			m_dataView.Table.AcceptChanges();
			m_count = 0;
			m_index = 0;
			m_hint = -1;
		}

		/// <summary>
		/// Compares every key column with its key value. A row value that isn't IComparable, such
		/// as DBNull, counts as a match.
		/// </summary>
		protected bool Matches(DataRowView dataRowView)
		{
			for (int i = 0; i < m_sortKeys.Length; i++)
			{
				IComparable value = dataRowView[m_sortKeyColumns[i]] as IComparable;

				if ((value != null) && (value.CompareTo(m_sortKeys[i]) != 0))
				{
					return false;
				}
			}
			return true;
		}

		protected int GetIndexOfFirst()
		{
			// Refreshed from the view on each call, since rows may have been added or removed
			// since the last search.
			m_count = m_dataView.Count;

			if ((m_hint < 0) || (m_hint >= m_count))
			{
				// Don't know whether there is even one row that matches.
				m_hint = BinarySearch();
			}
			else
			{
				bool match = false;
				DataRowView drv = null;

				drv = m_dataView[m_hint];
				// Here match means "search again": it is true when the hinted row no longer
				// matches.
				match = !Matches(drv);

				// If match == false, the rows preceding or following may also match.
				if ((!match) && (m_hint > 0))
				{
					// If the hinted row still matches but so does the row before it, the hint is
					// not the first match. Example: a hint of 5 where rows 4 and 5 both match
					// triggers a new search; if row 4 doesn't match, 5 is kept.
					drv = m_dataView[m_hint - 1];
					match = Matches(drv);
				}

				if (match)
				{
					// Need to find the best match.
					m_hint = BinarySearch();
				}

				return m_hint;
			}

			return m_hint;
		}

		/// <summary>
		/// Lower-bound binary search. A row comparing below the keys moves min up, one comparing
		/// above moves max down, and an all-equal row sets max to itself so the search keeps moving
		/// left toward the first match. Example: key column values A, B, B, C with key B: index 1
		/// is equal so max becomes 1, index 0 is below so min becomes 1, and the loop ends with row
		/// 1 confirmed. An empty view returns -1.
		/// </summary>
		protected int BinarySearch()
		{
			m_count = m_dataView.Count;

			int min = 0;
			int max = m_count - 1;
			int index = 0;
			IComparable value = null;
			int result = 0;
			int column = 0;

			while (min < max)
			{
				// Perform a binary search to get a match on the leading search key.
				index = (max + min) / 2;
				for (column = 0; column < this.m_sortKeys.Length; column++)
				{
					value = m_dataView[index][m_sortKeyColumns[column]] as IComparable;
					if (value != null)
					{
						result = value.CompareTo(m_sortKeys[column]);
						if (result > 0)
						{
							max = index - 1;
							break;
						}
						else if (result < 0)
						{
							min = index + 1;
							break;
						}
						// else continue with 2nd column.
					}
				}
				// Reached only when no column broke out of the loop, meaning every key compared
				// equal or was skipped.
				if (column >= this.m_sortKeys.Length)
				{
					max = index;
				}
			}

			if (min >= m_count)
			{
				// There is no match.
				return -1;
			}

			// The loop only narrows the range, so the row at min is checked against all keys
			// before it is returned.
			for (column = 0; column < this.m_sortKeys.Length; column++)
			{
				value = m_dataView[min][m_sortKeyColumns[column]] as IComparable;
				if ((value != null) && (value.CompareTo(m_sortKeys[column]) != 0))
				{
					// There is no match.
					return -1;
				}
			}

			return min;
		}
	}

	/// <summary>
	/// Walks a QueryResult with GetFirst and then GetNext until one returns null. After that,
	/// MoveNext stays false until Reset.
	/// </summary>
	public class QueryResultEnumerator : IEnumerator<DataRowView>, IEnumerator, IDisposable
	{
		private QueryResult m_queryResult;
		private DataRowView m_currentRow;
		private bool m_endOfData;

		internal QueryResultEnumerator(QueryResult queryResult)
		{
			m_queryResult = queryResult;
			m_currentRow = null;
			m_endOfData = false;
		}

		public DataRowView Current
		{
			get
			{
				// Throws before the first MoveNext and after the end has been reached.
				if (m_currentRow == null)
				{
					throw new InvalidOperationException();
				}

				return m_currentRow;
			}
		}

		public bool MoveNext()
		{
			if (m_endOfData)
			{
				return false;
			}

			if (m_currentRow == null)
			{
				m_currentRow = m_queryResult.GetFirst();
			}
			else
			{
				m_currentRow = m_queryResult.GetNext();
			}

			if (m_currentRow == null)
			{
				m_endOfData = true;
			}

			return !m_endOfData;
		}

		/// <summary>
		/// Clears the row so the next MoveNext starts over with GetFirst.
		/// </summary>
		public void Reset()
		{
			m_currentRow = null;
			m_endOfData = false;
		}

		object IEnumerator.Current
		{
			get
			{
				return Current;
			}
		}

		void IDisposable.Dispose()
		{
		}
	}

	/// <summary>
	/// Enumerates one column's values over the matching rows; each enumeration gets its own clone.
	/// </summary>
	public class QueryResultColumnEnumerable : IEnumerable
	{
		private QueryResult m_queryResult;
		private string m_columnName;

		internal QueryResultColumnEnumerable(QueryResult queryResult, string columnName)
		{
			m_queryResult = queryResult;
			m_columnName = columnName;
		}

		public IEnumerator GetEnumerator()
		{
			return new QueryResultColumnEnumerator(m_queryResult.Clone(), m_columnName);
		}
	}

	public class QueryResultColumnEnumerator : IEnumerator
	{
		private QueryResult m_queryResult;
		private string m_columnName;
		private DataRowView m_currentRow;
		private bool m_endOfData;

		internal QueryResultColumnEnumerator(QueryResult queryResult, string columnName)
		{
			m_queryResult = queryResult;
			m_columnName = columnName;
			m_currentRow = null;
			m_endOfData = false;
		}

		public object Current
		{
			get
			{
				if (m_currentRow == null)
				{
					throw new InvalidOperationException();
				}

				return m_currentRow[m_columnName];
			}
		}

		public bool MoveNext()
		{
			if (m_endOfData)
			{
				return false;
			}

			if (m_currentRow == null)
			{
				m_currentRow = m_queryResult.GetFirst();
			}
			else
			{
				m_currentRow = m_queryResult.GetNext();
			}

			if (m_currentRow == null)
			{
				m_endOfData = true;
			}

			return !m_endOfData;
		}

		public void Reset()
		{
			m_currentRow = null;
			m_endOfData = false;
		}
	}

	// Class designed to handle results of a query that retrieves all rows.
	internal class QueryResultAll : QueryResult
	{
		protected QueryResultAll() : this(null) { } // Used by Clone methods.

		internal QueryResultAll(DataView dataView) : base(dataView, null) { }

		/// <summary>
		/// Every row of the view counts here; the keys, the hint and Matches are not used.
		/// </summary>
		public override int Count
		{
			get
			{
				return m_dataView.Count;
			}
		}

		public override DataTable GetDataTable()
		{
			return m_dataView.ToTable();
		}

		public override bool HasRows()
		{
			return m_dataView.Count > 0;
		}

		public override DataRowView GetFirst()
		{
			// Make sure that the data view has not changed.
			m_count = m_dataView.Count;
			m_index = 0;
			if (m_index < m_count)
			{
				return m_dataView[m_index++];
			}

			return null;
		}

		public override DataRowView GetNext()
		{
			if (m_index < m_count)
			{
				return m_dataView[m_index++];
			}

			return null;
		}

		public override DataRowView this[int index]
		{
			get
			{
				// index is a plain view position, bounded only by the view itself.
				return m_dataView[index];
			}
		}

		public override QueryResult Clone()
		{
			QueryResult that = new QueryResultAll();
			CopyTo(that);
			return that;
		}

		internal override void Clear()
		{
			// Mark the entire table for deletion.
			m_dataView.Table.Clear();
		}
	}

	// Class designed to handle results of a query that retrieved at most one row from the database.
	internal class QueryResultSingle : QueryResult
	{
		protected QueryResultSingle() : this(null, null) { } // Used by Clone methods.

		internal QueryResultSingle(DataView dataView, object[] sortKeys)
			: base(dataView, sortKeys)
		{
		}

		internal QueryResultSingle(DataView dataView, object[] sortKeys, string[] sortKeyColumns) 
			: base(dataView, sortKeys, sortKeyColumns)
		{
		}

		public override int Count
		{
			get
			{
				if (GetFirst() != null)
				{
					return 1;
				}
				return 0;
			}
		}

		public override DataTable GetDataTable()
		{
			DataTable dataTable = m_dataView.Table.Clone();

			DataRowView drv = GetFirst();
			if (drv != null)
			{
				DataRow row = drv.Row;
				dataTable.ImportRow(row);
			}

			return dataTable;
		}

		public override bool HasRows()
		{
			if (GetFirst() != null)
			{
				return true;
			}

			return false;
		}

		public override DataRowView GetFirst()
		{
			// FindRows matches the key values against the view's sort columns; only the first row
			// found is used.
			DataRowView[] drvArray = m_dataView.FindRows(m_sortKeys);
			if (drvArray.Length > 0)
			{
				return drvArray[0];
			}

			return null;
		}

		public override DataRowView GetNext()
		{
			// Always null, so enumerations yield at most one row.
			return null;
		}

		public override DataRowView this[int index]
		{
			get
			{
				// Only index 0 is valid, and only when a row is found.
				if (index != 0)
				{
					throw new IndexOutOfRangeException();
				}

				DataRowView drv = GetFirst();
				if (drv == null)
				{
					throw new IndexOutOfRangeException();
				}
				return drv;
			}
		}

		public override QueryResult Clone()
		{
			QueryResult that = new QueryResultSingle();
			CopyTo(that);
			return that;
		}

		internal override void Clear()
		{
			// Deletes the single found row the same way the base Clear deletes its matches.
			DataRowView drv = GetFirst();
			if (drv != null)
			{
				DataRow row = drv.Row;
				row.AcceptChanges();
				row.Delete();
			}
			m_dataView.Table.AcceptChanges();
			m_count = 0;
			m_index = 0;
			m_hint = -1;
		}
	}

	// Class designed to handle results of a query that retrieved at most one row from the database
	// using an alternative key; not all primary key columns were used.
	internal class QueryResultSingleAltKey : QueryResultSingle
	{
		protected QueryResult m_queryResult; // Result on sorted dataview using primary key 
		/// <summary>
		/// Value the last key column must equal; a null or non-IComparable value never matches.
		/// </summary>
		protected object m_altKey;
		protected string m_altKeyColumn;

		protected QueryResultSingleAltKey() : this(null, null, null) { } // Used by Clone methods.

		/// <summary>
		/// The base keeps all keys, while the inner result searches on all but the last. Example:
		/// keys [SCOTT, 42] on columns [OWNER, ID] search OWNER = SCOTT, then scan those rows for
		/// ID = 42.
		/// </summary>
		internal QueryResultSingleAltKey(DataView dataView, object[] sortKeys, string[] sortKeyColumns)
			: base(dataView, sortKeys, sortKeyColumns)
		{
			// Process the alternative key (the last element in sortKeys and sortKeyColumns).
			object[] primarySortKeys = null;
			string[] primarySortKeyColumns = null;
			if (sortKeys != null)
			{
				primarySortKeys = new object[sortKeys.Length - 1];
				Array.Copy(sortKeys, primarySortKeys, sortKeys.Length - 1);
				m_altKey = sortKeys[sortKeys.Length - 1];
			}
			if (sortKeyColumns != null)
			{
				primarySortKeyColumns = new string[sortKeyColumns.Length - 1];
				Array.Copy(sortKeyColumns, primarySortKeyColumns, sortKeyColumns.Length - 1);
				m_altKeyColumn = sortKeyColumns[sortKeyColumns.Length - 1];
			}

			// Process the other keys.
			m_queryResult = new QueryResult(dataView, primarySortKeys, primarySortKeyColumns);
		}

		/// <summary>
		/// Count, HasRows, GetDataTable and the indexer inherited from QueryResultSingle all call
		/// this override, so they follow the alternative-key lookup.
		/// </summary>
		public override DataRowView GetFirst()
		{
			// Subset of the master QueryResult
			object altKey = null;

			foreach (DataRowView drv in m_queryResult)
			{
				altKey = drv[m_altKeyColumn];
				IComparable value = m_altKey as IComparable;

				if ((value != null) && (value.CompareTo(altKey) == 0))
				{
					return drv;
				}
			}

			return null;
		}

		public override QueryResult Clone()
		{
			QueryResult that = new QueryResultSingleAltKey();
			CopyTo(that);
			return that;
		}

		// The objevt that parameter must be an instance created by Clone.
		public override void CopyTo(QueryResult queryResult)
		{
			base.CopyTo(queryResult);
			if (queryResult is QueryResultSingleAltKey)
			{
				QueryResultSingleAltKey that = queryResult as QueryResultSingleAltKey;
				// The inner result is cloned rather than shared.
				that.m_queryResult = this.m_queryResult.Clone();
				that.m_altKey = this.m_altKey;
				that.m_altKeyColumn = this.m_altKeyColumn;
			}
		}
	}

	// Class designed to handle results of a query that retrieved all the leading primary key columns 
	// for at least one row in the database and optionally additional columns
	internal class QueryResultWithFilter : QueryResult
	{
		/// <summary>
		/// Shared by clones; it holds no cursor state.
		/// </summary>
		protected QueryResultFilter m_filter;

		protected QueryResultWithFilter() : this(null, null, null, null) { } // Used by Clone methods.

		internal QueryResultWithFilter(DataView dataView, QueryResultFilter filter)
			: this(dataView, null, null, filter)
		{
		}

		// Used when sortKeys contains the leading sort keys
		internal QueryResultWithFilter(DataView dataView, object[] sortKeys, QueryResultFilter filter)
			: this(dataView, sortKeys, null, filter)
		{
		}

		internal QueryResultWithFilter(DataView dataView, object[] sortKeys, string[] sortKeyColumns, QueryResultFilter filter)
			: base(dataView, sortKeys, sortKeyColumns)
		{
			m_filter = filter;
		}

		/// <summary>
		/// Like the base walk, but skips rows that match the keys and fail the filter. The scan
		/// still stops at the first row that fails the keys.
		/// </summary>
		public override bool HasRows()
		{
			m_index = GetIndexOfFirst();
			while ((m_index >= 0) && (m_index < m_count))
			{
				DataRowView drv = m_dataView[m_index];
				if (Matches(drv))
				{
					m_index++;
					if (m_filter.Matches(drv))
					{
						return true;
					}
				}
				else
				{
					m_index = m_count; // Force loop to terminate.
				}
			}

			return false;
		}

		public override DataRowView GetFirst()
		{
			// Leaves m_index just past the returned row so GetNext resumes there.
			m_index = GetIndexOfFirst();
			while ((m_index >= 0) && (m_index < m_count))
			{
				DataRowView drv = m_dataView[m_index];
				if (Matches(drv))
				{
					m_index++;
					if (m_filter.Matches(drv))
					{
						return drv;
					}
				}
				else
				{
					m_index = m_count; // Force loop to terminate.
				}
			}

			return null;
		}

		public override DataRowView GetNext()
		{
			// Continues from m_index, which GetFirst or HasRows left just past the last row
			// examined.
			while ((m_index >= 0) && (m_index < m_count))
			{
				DataRowView drv = m_dataView[m_index];
				if (Matches(drv))
				{
					m_index++;
					if (m_filter.Matches(drv))
					{
						return drv;
					}
				}
				else
				{
					m_index = m_count; // Force loop to terminate.
				}
			}

			return null;
		}

		public override DataRowView this[int index]
		{
			get
			{
				// index counts only rows that pass the filter. Example: if the first three key
				// matches pass, fail and pass, index 1 returns the third. Running out of key
				// matches first throws IndexOutOfRangeException.
				int first = GetIndexOfFirst();
				int next = -1;

				// Get the index for the index'th matching row.
				if ((first >= 0) && (index >= 0))
				{
					for (int i = first; i < m_dataView.Count; i++)
					{
						DataRowView drv = m_dataView[i];
						if (Matches(drv))
						{
							if (m_filter.Matches(drv))
							{
								next++;
								if (next == index)
								{
									return drv;
								}
							}
						}
						else
						{
							throw new IndexOutOfRangeException();
						}
					}
				}
				throw new IndexOutOfRangeException();
			}
		}

		//Create a clone of this object
		public override QueryResult Clone()
		{
			QueryResult that = new QueryResultWithFilter();
			CopyTo(that);
			return that;
		}

		// The objevt that parameter must be an instance created by Clone.
		public override void CopyTo(QueryResult queryResult)
		{
			base.CopyTo(queryResult);
			if (queryResult is QueryResultWithFilter)
			{
				QueryResultWithFilter that = queryResult as QueryResultWithFilter;
				that.m_filter = this.m_filter;
			}
		}
	}

	/// <summary>
	/// Tests one column. With equals true the value must compare equal to m_columnValue; otherwise
	/// it must differ. A null or non-IComparable value, such as DBNull, fails either way.
	/// </summary>
	internal class QueryResultFilter
	{
		private string m_columnName;
		private object m_columnValue;
		private bool m_equals;

		internal QueryResultFilter(string columnName, object columnValue, bool equals)
		{
			m_columnName = columnName;
			m_columnValue = columnValue;
			m_equals = equals;
		}

		internal bool Matches(DataRowView dataRowView)
		{
			IComparable value = dataRowView[m_columnName] as IComparable;

			if (value != null)
			{
				if (m_equals == true)
				{
					if (value.CompareTo(m_columnValue) == 0)
					{
						return true;
					}
				}
				else
				{
					if (value.CompareTo(m_columnValue) != 0)
					{
						return true;
					}
				}
			}

			return false;
		}
	}
}
