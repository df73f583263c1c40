/*
 * Names two snapshot levels, Typical and All, valued 1 and 2.
 */
namespace Oracle.Tools.Shared.DataModel
{
	public enum AWRSnapshotLevel
	{
		Typical = 0x1,
		All = 0x2
	}
}
