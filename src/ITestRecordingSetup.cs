using Agilent.B1500.Transport.CSVExport.ServiceInterface;
using System.Xml.Serialization;

namespace Agilent.B1500.Test.Products.ServiceInterface
{
	/// <summary>Represents configuration for TestRecord-data-collecting method.</summary>
    public interface ITestRecordingSetup
    {
        #region Properties
        #region ServiceInterface<TestRecordHeapSetup>
        /// <summary>Gets or sets TestRecord heaping flag.</summary>
        bool Heaping { get; set; }

        /// <summary>Gets or sets excel format exporter enabled status.</summary>
        bool ExportToExcel { get; set; }

        /// <summary>Gets or sets preserving flag.</summary>
        bool SaveExcel { get; set; }

        /// <summary>Gets or sets preserving excel path.</summary>
        string SaveExcelPath { get; set; }

        /// <summary>Gets or sets excel file format.</summary>
        string SaveExcelFormat { get; set; }

        /// <summary>Gets or sets preserving flag.</summary>
        bool SaveExcelOnFolderExport { get; set; }

        /// <summary>Gets or sets excel file format on folder export.</summary>
        string SaveExcelFormatOnFolderExport { get; set; }

        /// <summary>Gets or sets preserving flag.</summary>
        bool SaveImage { get; set; }

        /// <summary>Gets or sets preserving image path.</summary>
        string SaveImagePath { get; set; }

        /// <summary>Gets or sets preserving extension type.</summary>
        string SaveImageExtension { get; set; }

        /// <summary>Gets or sets preserving flag.</summary>
        bool SaveImageOnFolderExport { get; set; }

        /// <summary>Gets or sets preserving extension type.</summary>
        string SaveImageExtensionOnFolderExport { get; set; }

        /// <summary>Gets or sets preserving flag.</summary>
        bool Exporting { get; set; }

        /// <summary>
        /// Gets or sets whether data is saved on folder export.
        /// </summary>
        bool SaveDataOnFolderExport { get; set; }

        /// <summary>Gets or sets preserving flag.</summary>
        bool Preserving { get; set; }
        
        /// <summary>Gets or sets preserving path.</summary>
        string ExportPath { get; set; }
        
        /// <summary>Represents TestRecord-exploring-mechanism.</summary>
        ITestRecordFormatter FileNaming { get; }

        /// <summary>Represents exporter.</summary>
        ITestRecordExporter RawExporter { get; }

        /// <summary>Represents exporter.</summary>
        ITestRecordExporter RawZipExporter { get; }

        /// <summary>Represents exporter.</summary>
        ITestRecordExporter CsvExporter { get; }

        /// <summary>Represents exporter.</summary>
        ITestRecordExporter XmlssExporter { get; }
        
        /// <summary>Represents exporter.</summary>
        ITestRecordCustomExporter CustomExporter { get; }

        /// <summary>
        /// Gets or sets the settings used for CSV export.
        /// </summary>
        CSVDataExportSettings CSVSettings { get; set; }

		/// <summary>Gets or sets the Export to Excel settings.</summary>
        ExcelDataExportSettings ExcelSettings { get; set; }

        /// <summary>
        /// Represents the plain text file exporter.
        /// </summary>
        ITestRecordExporter TextFileExporter { get; }
        #endregion

        /// <summary>Examplifies the filename of recorded data.</summary>
	    string ExemplifyFileName();

        /// <summary>Examplifies the filename of recorded data.</summary>
        string ExemplifyFileName(ITestRecord record);

        /// <summary>Gets recording flag.</summary>
        bool Recording { get; }
        #endregion
    }
}
