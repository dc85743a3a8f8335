// Reads a driver card download (.DDD) and prints who it belongs to and what it holds.
using ZalroTo.CardReader.Core;
using ZalroTo.CardReader.Core.Documents;

if (args.Length != 1)
{
    Console.Error.WriteLine("usage: ReadCard <card.DDD>");
    return 1;
}

var doc = CardReader.ReadFromFile(args[0]).ToDocument()!;

Console.WriteLine($"Card number: {doc.DriverCardId}");
Console.WriteLine($"Holder:      {doc.Holder.FullName}, born {doc.Holder.BirthDate:yyyy-MM-dd}");
Console.WriteLine($"Licence:     {doc.License.LicenseNumber.Trim()} ({doc.License.IssuingNation}, {doc.License.IssuingAuthority})");
Console.WriteLine($"Activities:  {doc.Activities.Count}");
Console.WriteLine($"Events:      {doc.Events.Count}");
Console.WriteLine($"Vehicles:    {doc.Vehicles.Count}");
return 0;
