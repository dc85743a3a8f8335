/*
 * Parses a card stream by wrapping it in a CustomBinaryReader and running a fresh
 * DriverCardProcessor with in-memory diagnostics. The last processor is kept so GetDriverCard can
 * build an IDriverCard from its regions and descriptors. GetDriverCard throws until one of the
 * Process methods has been called.
 */
using System;
using System.IO;
using ZalroTo.CardReader.Core.Contracts;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.RegionModel;

namespace ZalroTo.CardReader.Core;

public class DriverCardReaderManager : IDriverCardReaderManager
{
    private DriverCardProcessor _driverCardProcessor;

    public void Process(Stream stream)
    {
        Process(stream, false);
    }

    public void Process(Stream stream, bool leaveOpen)
    {
        ArgumentNullException.ThrowIfNull(stream, nameof(stream));

        using (var reader = new CustomBinaryReader(stream, leaveOpen))
        {
            var context = new ParseContext(new MemoryParseDiagnostics());
            // The processor is stored before parsing, so if parsing throws, GetDriverCard still
            // builds a card from whatever was read. Each call replaces the previous result.
            _driverCardProcessor = new DriverCardProcessor(reader, context);
            _driverCardProcessor.Process();
        }
    }

    public void ProcessFile(string path)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            throw new ArgumentNullException(nameof(path));
        }

        // The file is opened read-only and shared for reading. The one-argument Process does not
        // keep the stream open.
        using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            Process(stream);
        }
    }

    public IDriverCard GetDriverCard()
    {
        EnsureProcessed();
        return DriverCard.Create(_driverCardProcessor.Data(), _driverCardProcessor.DataDescriptors());
    }

    private void EnsureProcessed()
    {
        if (_driverCardProcessor == null)
        {
            throw new InvalidOperationException("Driver card stream not processed yet. Invoke Process(Stream) or ProcessFile(path) before calling GetDriverCard().");
        }
    }
}
