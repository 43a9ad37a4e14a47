// Stand-in for the Transport.CSVExport.ServiceInterface assembly of the larger program: only the
// types that the library names, with none of their members.
namespace Agilent.B1500.Transport.CSVExport.ServiceInterface
{
	/// <summary>Settings of the CSV export.</summary>
	public class CSVDataExportSettings
	{
	}

	/// <summary>Settings of the Excel export.</summary>
	public class ExcelDataExportSettings
	{
	}
}
