// Stand-in for the Test.Methods.ServiceInterface assembly of the larger program: only the types
// that the library names, with none of their members.
namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>Represents a sequence of test setups.</summary>
	public interface ITestSetupSequence
	{
	}

	/// <summary>Represents a test setup.</summary>
	public interface ITestSetup
	{
	}

	/// <summary>Represents the profile of a test setup.</summary>
	public interface ITestSetupProfile
	{
	}
}
