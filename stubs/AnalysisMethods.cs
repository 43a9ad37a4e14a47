// Stand-in for the Analysis.Methods.ServiceInterface assembly of the larger program: only the
// type that the library names, with none of its members.
namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>Represents a suite of analyses.</summary>
	public interface IAnalysisSuite
	{
	}
}
