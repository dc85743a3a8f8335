using System.ComponentModel;

namespace ZalroTo.CardReader.Core.Common.Enums;

/// <summary>
/// File identifier for each data element on a smart tachograph card.
/// Gen1 FIDs (0x0501-0x0508); Gen2 FIDs (0x0520-0x053C).
/// </summary>
public enum FID
{
    /// <summary>SAD/MF: CardIccIdentification (tag 0x0002, ISO 7816-4).</summary>
    [Description("0x0002")]
    CardIccIdentification = 0x0002,

    /// <summary>SAD/MF: CardChipIdentification (tag 0x0005, ISO 7816-4).</summary>
    [Description("0x0005")]
    CardChipIdentification = 0x0005,
    
    /// <summary>DIR: DriverCardApplicationIdentification (tag 0x0501).</summary>
    [Description("0x0501")]
    DriverCardApplicationIdentification = 0x0501,               //1281
    
    /// <summary>SAD/MF: MACertificate (tag 0xC100).</summary>
    [Description("0xC100")]
    CardMACertificate = 0xC100,                                 //49,408
    
    /// <summary>SAD/MF: CertificateSign (tag 0xC101).</summary>
    [Description("0xC101")]
    CardSighCertificate = 0xC101,                               //49,409
    
    /// <summary>SAD/MF: MemberStateCertificate (tag 0xC108).</summary>
    [Description("0xC108")]
    MemberStateCertificate = 0xC108,                            //49,416
    
    /// <summary>SAD/MF: LinkCertificate (tag 0xC109).</summary>
    [Description("0xC109")]
    LinkCertificate = 0xC109,                                   //49,417

    /// <summary>Region: CardDownloads - per-application download timestamps.</summary>
    [Description("0x050E")]
    CardDownloads = 0x050E,                                     //1294
    
    /// <summary>Gen1: EventsData (5 x 24).</summary>
    [Description("0x0502")]
    EventsData = 0x0502,                                        //1282
    
    /// <summary>Gen1: FaultsData (2 x 24).</summary>
    [Description("0x0503")]
    FaultsData = 0x0503,                                        //1283

    /// <summary>Gen1: CardDriverActivity (2 x 13378).</summary>
    [Description("0x0504")]
    CardDriverActivity = 0x0504,                                //1284

    /// <summary>Gen1: CardVehiclesUsed (2 + 84 x 46).</summary>
    [Description("0x0505")]
    CardVehiclesUsed = 0x0505,                                  //1285

    /// <summary>Gen1: CardPlaceDailyWorkPeriod.</summary>
    [Description("0x0506")]
    CardPlaceDailyWorkPeriod = 0x0506,                          //1286
    
    /// <summary>Gen1: CardCurrentUse.</summary>
    [Description("0x0507")]
    CardCurrentUse = 0x0507,                                    //1287
    
    /// <summary>Gen1: CardControlActivityDataRecord.</summary>
    [Description("0x0508")]
    CardControlActivityDataRecord = 0x0508,                     //1288

    /// <summary>Gen2: Identification.</summary>
    [Description("0x0520")]
    Identification = 0x0520,                                    //1312

    /// <summary>Gen2: DrivingLicenceInfo.</summary>
    [Description("0x0521")]
    DrivingLicenceInfo = 0x0521,                                //1313

    /// <summary>Gen2: SpecificConditions (5 x 5).</summary>
    [Description("0x0522")]
    SpecificConditions = 0x0522,                                //1314

    /// <summary>Gen2: EventsData (6 x 30).</summary>
    [Description("0x0523")]
    Gen2EventsData = 0x0523,                                    //1315
    
    /// <summary>Gen2: FaultsData (2 x 30).</summary>
    [Description("0x0524")]
    Gen2FaultsData = 0x0524,                                    //1316

    /// <summary>Gen2: DriverActivityData.</summary>
    [Description("0x0525")]
    DriverActivityData = 0x0525,                                //1317

    /// <summary>Gen2: VehiclesUsed.</summary>
    [Description("0x0526")]
    VehiclesUsed = 0x0526,                                      //1318

    /// <summary>Gen2: Places.</summary>
    [Description("0x0527")]
    Places = 0x0527,                                            //1319

    /// <summary>Gen2: CurrentUsage.</summary>
    [Description("0x0528")]
    CurrentUsage = 0x0528,                                      //1320

    /// <summary>Gen2: ControlActivityData.</summary>
    [Description("0x0529")]
    ControlActivityData = 0x0529,                               //1321

    /// <summary>Gen2: LoadTypeEntries.</summary>
    [Description("0x052A")]
    LoadTypeEntries = 0x052A,                                   //1322

    /// <summary>Gen2: BorderCrossing.</summary>
    [Description("0x052B")]
    BorderCrossing = 0x052B,                                    //1323

    /// <summary>Gen2: LoadUnloadEntries.</summary>
    [Description("0x052C")]
    LoadUnloadEntries = 0x052C,                                 //1324

    /// <summary>Gen2: CardCertificate.</summary>
    [Description("0x052D")]
    CardCertificate = 0x052D,                                   //1325
    
    /// <summary>Gen2: CACertificate.</summary>
    [Description("0x052E")]
    CACertificate = 0x052E,                                     //1326
    
    /// <summary>Gen2: Unknown_052F.</summary>
    [Description("0x052F")]
    Unknown052F = 0x052F,                                       //1327

    /// <summary>VU-DL: VuDownload.</summary>
    [Description("0x0530")]
    VuDownload = 0x0530,                                        //1328

    /// <summary>VU-DL: FID_SensorInstallationData.</summary>
    [Description("0x0531")]
    SensorInstallation = 0x0531,                                //1329

    /// <summary>VU-DL: FID_VuConfiguration.</summary>
    [Description("0x0532")]
    VuConfiguration = 0x0532,                                   //1330

    /// <summary>VU-DL: GNSS_Places.</summary>
    [Description("0x0533")]
    GNSSPlaces = 0x0533,                                        //1331

    /// <summary>VU-DL: GNSS_Places_Authentication.</summary>
    [Description("0x0534")]
    GNSSPlacesAuthentication = 0x0534,                          //1332
    
    /// <summary>VU-DL: VuOverSpeeding.</summary>
    [Description("0x0535")]
    VuOverSpeeding = 0x0535,                                    //1333

    /// <summary>VU-DL: VuEventsAndFaults.</summary>
    [Description("0x0536")]
    VuEventsAndFaults = 0x0536,                                 //1334

    /// <summary>VU-DL: VuDetailedSpeed.</summary>
    [Description("0x0537")]
    VuDetailedSpeed = 0x0537,                                   //1335

    /// <summary>VU-DL: VuActivities.</summary>
    [Description("0x0538")]
    VuActivities = 0x0538,                                      //1336

    /// <summary>VU-DL: VuCardDownload.</summary>
    [Description("0x0539")]
    VuCardDownload = 0x0539,                                    //1337

    /// <summary>VU-DL: VuCertificate.</summary>
    [Description("0x053A")]
    VuCertificate = 0x053A,                                     //1338
    
    /// <summary>VU-DL: VuCACertificate.</summary>
    [Description("0x053B")]
    VuCACertificate = 0x053B,                                   //1339

    /// <summary>VU-DL: VUIdentification.</summary>
    [Description("0x053C")]
    VuIdentification = 0x053C,                                  //1340

    /// <summary>SAD/MF: DIR (ISO 7816-4).</summary>
    [Description("0x2F00")]
    DIR = 0x2F00,                                               //12032

    /// <summary>SAD/MF: ATR_INFO (ISO 7816-4).</summary>
    [Description("0x2F01")]
    AtrInfo = 0x2F01,                                           //12033

    /// <summary>SAD/MF: ExtendedLength (tag 0x0006, ISO 7816-4, ext. apdu only).</summary>
    [Description("0x0006")]
    ExtendedLength = 0x0006
}
