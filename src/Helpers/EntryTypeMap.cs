/*
 * Maps a code byte to a label: 0 gives "Begin", 1 gives "End", and any other value gives "code:"
 * plus its decimal form, e.g. 7 gives "code:7".
 */
using System.ComponentModel;

namespace ZalroTo.CardReader.Core.Helpers;

[Obsolete("Legacy mapping class not used by current parser implementation. Will be removed in v2.0.", false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public static class EntryTypeMap
{
    public static string GetName(byte code)
        => code switch
        {
            0 => "Begin",
            1 => "End",
            _ => $"code:{code}"
        };
}
