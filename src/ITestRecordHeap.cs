/*
 * Declares the store of test records that the program holds. Besides a count, range reads,
 * removal, modification and lookup by analysis suite, it keeps a grace value and a frame size;
 * each is set through a method that returns an int. It also remembers one filter through
 * StoreFilter and RecallFilter. Records move in and out as PackageTransporter packages, files or
 * string arrays, and the size and write-time queries take the records to measure.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using Agilent.B1500.Nls;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.Transport.ServiceInterface;
using Agilent.B1500.Transport.CSVExport.ServiceInterface;

namespace Agilent.B1500.Test.Products.ServiceInterface 
{
    /// <summary>Represents a heap of test-records that the program is holding.</summary>
    public interface ITestRecordHeap
    {
        #region Properties
        /// <summary>
        /// Changed is an AutoResetEvent, so one Set releases a single waiter and then the event
        /// resets.
        /// </summary>
        AutoResetEvent Changed { get; }
        int Count { get; }
        int Grace { get; }
        int FrameSize { get; }
        #endregion

        #region Methods
        int SetGrace(int value);
        int SetFrameSize(int value);
        void DiscardToGrace();

        ITestRecord[] PopHeaped();

        ITestRecord[] GetRange(int index, int count);
        void Remove(ITestRecord target);
        void Remove(ITestRecord[] targets);
        void Modify(ITestRecord target);
        void Modify(ITestRecord[] targets);
        ITestRecord Find(IAnalysisSuite suite);
        ITestRecordFilter RecallFilter();
        void StoreFilter(ITestRecordFilter filter);
        void Import(PackageTransporter transporter);
        PackageTransporter Export(ITestRecord[] records);
        void Export(ITestRecord[] records, string fileName);
        string[] ExportToStream(ITestRecord[] records);
        List<long> GetFileSize(ITestRecord[] records);
        List<long> GetChildrenFileSize(ITestRecord[] records);
        List<long> GetTotalFileSize(ITestRecord[] records);
        DateTime GetLastWriteTime(ITestRecord testRecord);
        #endregion
    }
}
