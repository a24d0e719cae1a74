/*
 * Common contract for a score: kind, display and save text, value.
 */
namespace naichilab
{
	/// <summary>
	/// スコアの共通インターフェース
	/// </summary>
	public interface IScore
	{
		ScoreType Type { get; }
		string TextForDisplay { get; }
		string TextForSave { get; }
		double Value { get; }
	}
}
