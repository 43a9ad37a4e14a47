// Stand-in for the Scripting.Program.ServiceInterface assembly of the larger program: only the
// types that the library names, with none of their members.
namespace Agilent.B1500.Scripting.Program.ServiceInterface
{
	/// <summary>Provides one component of a program.</summary>
	public interface IProgramComponentProvider
	{
	}

	/// <summary>A group of program component providers.</summary>
	public interface IProgramComponentProviderGroup
	{
	}
}
