// Stand-in for the Prime31 plugins' error type (Prime31.P31Error): an empty class; sign-in is not rebuilt.
namespace Prime31
{
	public class P31Error
	{
	}
}
