// Stand-in for the Transport.ServiceInterface assembly of the larger program: only the type that
// the library names, with none of its members.
namespace Agilent.B1500.Transport.ServiceInterface
{
	/// <summary>Carries a package of data between the parts of the program.</summary>
	public class PackageTransporter
	{
	}
}
