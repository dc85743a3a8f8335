/*
 * Single-method contract for running processing with no input or result.
 */
namespace ZalroTo.CardReader.Core.Contracts;
public interface IDriverCardProcessor
{
    void Process();    
}
