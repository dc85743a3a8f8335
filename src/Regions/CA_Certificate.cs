/*
 * A certificate region that inherits all of its parsing from Card_Certificate.
 */
namespace ZalroTo.CardReader.Core.Regions
{
    public class CA_Certificate : Card_Certificate
    {
        public CA_Certificate(CustomBinaryReader reader) : base(reader)
        {

        }
    }
}
