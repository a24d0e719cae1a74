/*
 * Wraps a double as an IScore of type Number; display text applies the format string when one is
 * given, while saved text always uses plain ToString.
 */
namespace naichilab
{
	/// <summary>
	/// 数値形式のスコアクラス
	/// </summary>
	public class NumberScore : IScore
	{
		double score;
		string format;

		public NumberScore(double score, string format = "")
		{
			this.score = score;
			this.format = format;
		}
		public ScoreType Type { get { return ScoreType.Number; } }
		public string TextForDisplay { get { return string.IsNullOrEmpty(format) ? score.ToString() : score.ToString(format); } }
		public string TextForSave { get { return score.ToString(); } }
		public double Value { get { return score; } }
	}
}
