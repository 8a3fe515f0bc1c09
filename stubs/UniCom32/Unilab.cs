// Stand-in for the Unilab COM routing library (ProgID UniCom32.Unilab). Not the carrier's routing
// tables: Validate checks the fields it is given and fails with the library's error codes; on
// success every output field is derived from the inputs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UniCom32
{
    public class UnilabField
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class Unilab
    {
        private static readonly string[] InputNames =
        {
            "LatePickup", "DispatchDate", "PickupDate", "InvoiceCurrency", "InvoiceValue", "DestinationTown", "DestinationPostCode",
            "DestinationCountryId", "OriginDepot", "LaroseDepot", "GrossWeight", "NumberOfPieces", "PieceNumber", "Product",
            "Division", "ConnoteNumber", "ClientAccount", "HazardCode", "ProductOption",
        };

        private static readonly string[] ValidOptions = { "DI", "HZ", "LQ", "EQ", "PR" };

        private long lastError;

        // Input fields, set by the application.
        public int LatePickup;
        public DateTime DispatchDate;
        public DateTime PickupDate;
        public string InvoiceCurrency;
        public int InvoiceValue;
        public string DestinationTown;
        public string DestinationPostCode;
        public string DestinationCountryId;
        public string OriginDepot;
        public string LaroseDepot;
        public int GrossWeight;
        public int NumberOfPieces;
        public int PieceNumber;
        public string Product;
        public string Division;
        public string ConnoteNumber;
        public string ClientAccount;
        public string HazardCode;
        public string[] ProductOption;

        // Output fields, set by Validate.
        public string VersionDate;
        public string VersionTime;
        public string VersionUser;
        public string VersionMasterfileDate;
        public string VersionApplicationCode;
        public string VersionDriverCode;
        public string DivisionDescription;
        public string OriginBulId;
        public string ValueCode;
        public bool ValueCodeReverse;
        public string TNTReference;
        public string ProductDescription;
        public string OptionDescription;
        public bool OptionReverse;
        public bool Hazardous;
        public string DeliveryZone;
        public string DepotActionDayMonth;
        public string DepotActionDayWeek;
        public string RoutingText;
        public bool RoutingTextReverse;
        public string SlowFast;
        public string LocalHubFromCountry;
        public string LocalHubFromDepot;
        public string[] ViaDepot;
        public string GatewayCode;
        public string SortCellLocation;
        public string SortBulId;
        public string SortCell;
        public string SortSplitCode;
        public string DestinationBulId;
        public string LocalHubToDepotDescription;
        public string LocalHubToDepot;
        public string ClusterCode;
        public string DestinationCountryName;
        public string BarcodeValue;

        public Unilab()
        {
            Clear();
        }

        /// <summary>The input fields with their values, in the library's order.</summary>
        public List<UnilabField> Fields
        {
            get
            {
                return InputNames.Select(name => GetType().GetField(name).GetValue(this))
                    .Select((value, i) => new UnilabField { Name = InputNames[i], Value = value is string[] ? string.Join(" ", (string[])value) : value })
                    .ToList();
            }
        }

        public void Open(int systemType)
        {
            lastError = systemType == 1 ? 0 : 3118;
        }

        /// <summary>Empties every input and output field.</summary>
        public void Clear()
        {
            foreach (var field in GetType().GetFields())
            {
                field.SetValue(this, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
            ProductOption = new string[5];
            ViaDepot = new string[4];
            lastError = 0;
        }

        /// <summary>Moves to the next piece of the consignment: the last piece's answer is dropped.</summary>
        public void NextPiece()
        {
            BarcodeValue = null;
            SortCell = null;
        }

        public void Close()
        {
        }

        public long GetLastError()
        {
            return lastError;
        }

        public bool Validate()
        {
            lastError = CheckInput();
            if (lastError != 0)
            {
                return false;
            }

            string[] options = ProductOption.Where(o => !string.IsNullOrEmpty(o)).ToArray();
            bool international = Division == "G";
            bool air = LatePickup == 1 || (international && !Product.StartsWith("48") && !Product.StartsWith("412"));
            string postCode = (DestinationPostCode ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
            string town = (DestinationTown ?? string.Empty).Trim().ToUpperInvariant();

            DeliveryZone = (postCode.Length >= 2 ? postCode : town.PadRight(2, 'X')).Substring(0, 2);
            DestinationBulId = DestinationCountryId.ToUpperInvariant() + DeliveryZone;
            DestinationPostCode = postCode;
            DestinationTown = town;
            DestinationCountryName = CountryName(DestinationCountryId);

            VersionDate = DispatchDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            VersionTime = DispatchDate.ToString("HHmm", CultureInfo.InvariantCulture);
            VersionUser = ClientAccount;
            VersionMasterfileDate = PickupDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            VersionApplicationCode = "UL" + Division;
            VersionDriverCode = LaroseDepot;

            DivisionDescription = international ? "GLOBAL EXPRESS" : "DOMESTIC " + Division;
            OriginBulId = OriginDepot;
            ValueCode = (InvoiceValue >= 1000 ? "HV " : "LV ") + InvoiceCurrency;
            ValueCodeReverse = InvoiceValue >= 1000;
            TNTReference = ClientAccount + "/" + ConnoteNumber;
            ProductDescription = (international ? "EXPRESS " : "DOMESTIC ") + Product;
            OptionDescription = string.Join(" ", options);
            Hazardous = !string.IsNullOrEmpty(HazardCode);
            OptionReverse = options.Contains("PR");

            DateTime due = PickupDate.AddDays(air ? 1 : 2);
            while (due.DayOfWeek == DayOfWeek.Saturday || due.DayOfWeek == DayOfWeek.Sunday)
            {
                due = due.AddDays(1);
            }
            DepotActionDayMonth = due.Day.ToString("00", CultureInfo.InvariantCulture);
            DepotActionDayWeek = due.ToString("ddd", CultureInfo.InvariantCulture).ToUpperInvariant();

            RoutingText = (air ? "AIR " : "ROAD ") + OriginDepot + "-" + DestinationBulId;
            RoutingTextReverse = LatePickup == 1;
            SlowFast = air ? "F" : "S";
            LocalHubFromCountry = LaroseDepot;
            LocalHubFromDepot = OriginDepot;
            ViaDepot[1] = international ? OriginDepot + "H" : string.Empty;
            ViaDepot[2] = international ? DestinationCountryId.ToUpperInvariant() + "H" : string.Empty;
            ViaDepot[3] = string.Empty;
            GatewayCode = DestinationCountryId.ToUpperInvariant() + "GW";
            SortCellLocation = DeliveryZone;
            SortBulId = DestinationBulId;
            SortCell = (NumberOfPieces > 1 ? "M" : "S") + DeliveryZone;
            SortSplitCode = DeliveryZone + SlowFast;
            LocalHubToDepot = DestinationBulId;
            LocalHubToDepotDescription = town.Length > 0 ? town : postCode;
            ClusterCode = DestinationCountryId.ToUpperInvariant() + DeliveryZone + SlowFast;
            BarcodeValue = ConnoteNumber + PieceNumber.ToString("000", CultureInfo.InvariantCulture) + NumberOfPieces.ToString("000", CultureInfo.InvariantCulture);
            return true;
        }

        /// <summary>The library's error code for the first input it refuses, 0 when all pass.</summary>
        private long CheckInput()
        {
            if (lastError != 0) return lastError;
            if (NumberOfPieces <= 0) return 3128;
            if (NumberOfPieces > 99) return 3102;
            if (PieceNumber <= 0) return 3104;
            if (string.IsNullOrEmpty(LaroseDepot)) return 3103;
            if (string.IsNullOrEmpty(OriginDepot)) return 3146;
            if (string.IsNullOrWhiteSpace(DestinationPostCode) && string.IsNullOrWhiteSpace(DestinationTown)) return 3105;
            if (string.IsNullOrEmpty(ConnoteNumber)) return 3107;
            if (ConnoteNumber.Length != 9 || !ConnoteNumber.All(char.IsDigit)) return 3144;
            if (string.IsNullOrEmpty(Product)) return 3108;
            if (DestinationCountryId == null || DestinationCountryId.Length != 2) return 3130;
            if (InvoiceCurrency == null || InvoiceCurrency.Length != 3) return 3131;
            if (InvoiceValue <= 0) return 3132;
            if (ProductOption.Any(o => !string.IsNullOrEmpty(o) && !ValidOptions.Contains(o))) return 3126;
            if (!string.IsNullOrEmpty(HazardCode) && HazardCode != "HAZARD") return 3129;
            return 0;
        }

        private static string CountryName(string countryId)
        {
            try
            {
                return new RegionInfo(countryId).EnglishName.ToUpperInvariant();
            }
            catch (ArgumentException)
            {
                return countryId.ToUpperInvariant();
            }
        }
    }
}
