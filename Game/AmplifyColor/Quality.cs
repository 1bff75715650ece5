/*
 * Lists the two quality levels, Mobile and Standard, as integer-backed enum values.
 */
namespace AmplifyColor
{
	public enum Quality
	{
		Mobile,
		Standard
	}
}
