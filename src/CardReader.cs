/*
 * Each read creates a fresh DriverCardReaderManager, has it process the stored path and returns
 * its driver card, so separate calls share no parsing state.
 */
namespace ZalroTo.CardReader.Core;

public sealed class CardReader
{
    private readonly string _path;

    public CardReader(string path)
    {
        if (string.IsNullOrWhiteSpace(path))
            throw new ArgumentNullException(nameof(path));
        _path = path;
    }

    public Contracts.IDriverCard Read()
    {
        var mgr = new DriverCardReaderManager();
        mgr.ProcessFile(_path);
        return mgr.GetDriverCard();
    }

    public static Contracts.IDriverCard ReadFromFile(string path) => new CardReader(path).Read();
}
