/*
 * The kinds of score; only Number is defined.
 */
namespace naichilab
{
	public enum ScoreType
	{
		Number,
	}
}
