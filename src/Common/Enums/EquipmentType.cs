namespace ZalroTo.CardReader.Core.Common.Enums;

/// <summary>
/// Represents the equipment type per CEN TS 16638-1.
/// </summary>
/// <remarks>
/// Values are ASN.1 ENUMERATED tags 0-8.
/// </remarks>
public enum EquipmentType
{
    /// <summary>Reserved value (tag 0). Not used in practice.</summary>
    Reserved = 0,

    /// <summary>Driver Card (tag 1).</summary>
    DriverCard = 1,

    /// <summary>Workshop Card (tag 2).</summary>
    WorkshopCard = 2,

    /// <summary>Control Card (tag 3). Issued to enforcement officers.</summary>
    ControlCard = 3,

    /// <summary>Company Card (tag 4). The driver's employer holding card.</summary>
    CompanyCard = 4,

    /// <summary>Manufacturing Card (tag 5). Used during card personalisation.</summary>
    ManufacturingCard = 5,

    /// <summary>Vehicle Unit / Tachograph (tag 6).</summary>
    VehicleUnits = 6,

    /// <summary>Motion Sensor (tag 7). Installed in the vehicle gearbox.</summary>
    MonitorSensor = 7,

    /// <summary>Reserved for future use (tag 8).</summary>
    RFU = 8
}
