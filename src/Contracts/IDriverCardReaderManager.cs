/*
 * Takes card data from a stream or file path and exposes the resulting driver card.
 */
namespace ZalroTo.CardReader.Core.Contracts;
public interface IDriverCardReaderManager
{
    /// <summary>
    /// Single-argument form of the stream overload below.
    /// </summary>
    void Process(Stream stream);

    /// <summary>
    /// Processes a .DDD binary stream.
    /// </summary>
    /// <param name="stream">The stream containing card data to process.</param>
    /// <param name="leaveOpen">true to keep the stream open after processing; otherwise, false to close the stream when finished.</param>
    void Process(Stream stream, bool leaveOpen);

    void ProcessFile(string path);
    
    IDriverCard GetDriverCard();
}
