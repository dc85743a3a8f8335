/*
 * Plain data holders with no logic of their own. DriverData groups card information, driver
 * identity and a collection of work days. Each WorkDays entry pairs a start and end date with
 * collections of activity records, faults and events.
 */
using System;
using System.Collections.Generic;
using ZalroTo.CardReader.Core.Regions;

namespace ZalroTo.CardReader.Core;

public class DriverData
{
    public CardInfoData CardInfo { get; set; }
    public DriverInfoData DriverInfo { get; set; }
    public ICollection<WorkDays> WorkDays { get; set; }
}

public class WorkDays
{
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public ICollection<CardActivityDailyRecord> Activities { get; set; }
    public ICollection<Fault> Faults { get; set; }
    public ICollection<EventRecord> Events { get; set; }
}

public class DriverInfoData
{
    public string Id { get; set; }
    public string FullName { get; set; }
    public string License { get; set; }
    public DateTime Birthday { get; set; }
}

public class CardInfoData
{
    public string Id { get; set; }
    public DateTime ExpirationDate { get; set; }
    public DateTime LastDownload { get; set; }
}
