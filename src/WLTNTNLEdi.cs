/*
 * Builds a TNT NL consignment manifest EDI file for the manifest named in the current request. The
 * constructor reads the carrier and manifest ids from the request and reads the UseNFFEDI engine
 * parameter, which later picks the XSLT, the file-name pattern and whether pound weights are
 * converted. CreateConsignmentManifestFile first fills one shared WLEdiDataSegments object with an
 * admin header (engine parameters and carrier account). It then adds shipments, each holding its
 * packages, their grouped articles and computed totals. It writes those segments out as XML and
 * hands them to WLEdiGenerator with the chosen XSLT. Working out the output path also stores it
 * back on the request as ManifestFilePath.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WLCrossCutting;
using WLEntityModel;
using WLWebRequestXml;
using WLEDIGenerator;
using System.IO;
using WLInterfaces;
using WLContext;
using WLException;
using WLEnumerators;
using System.Globalization;
using WLXmlWrapper;
using WLCarrierCodes;

namespace WLTNTNLModel
{
    public class WLTNTNLEdi
    {
        const string XsltFileName = "TNTNLEdi.xslt";
        const string NFFXsltFileName = "TNTNLNFFEdi.xslt";
        /// <summary>
        /// Shared state between the steps: ProcessEdi fills Admin and Shipments, and
        /// GenerateEdiFiles reads them, so generation must not run before processing.
        /// </summary>
        private WLEdiDataSegments _ediDataSegments;
        /// <summary>
        /// Resolved from the request context on every access rather than held in a field.
        /// </summary>
        private IWLDataAccess dataAccess { get { return WLHttpContext.GetOrResolveItem<IWLDataAccess>(); } }
        private readonly int carrierId;
        private int _manifestId;
        WLManifestRequest _manifestRequest;

        /// <summary>
        /// Fixed in the constructor. It is true only when the UseNFFEDI row exists with value "1".
        /// It selects the XSLT, the file-name form and the LBS weight conversion.
        /// </summary>
        private bool _useNffEdi;

        public WLTNTNLEdi()
        {
            _manifestRequest = WLHttpContext.GetOrResolveItem<WLManifestRequest>();
            // TryParse leaves 0 when the id is missing or not numeric, so the carrier and manifest
            // lookups below then run with id 0.
            int.TryParse(_manifestRequest.CarrierId, out carrierId);
            int.TryParse(_manifestRequest.id, out _manifestId);
            // Must run after the request is resolved, because GetEngineParameter goes through the
            // same request-scoped data access.
            var useNFFEDI = GetEngineParameter("UseNFFEDI");
            _useNffEdi = useNFFEDI != null && useNFFEDI.KeyValue == "1";
            _ediDataSegments = new WLEdiDataSegments();
        }

        public void CreateConsignmentManifestFile()
        {
            // Header and shipments are collected first, then a copy of the segments is written as
            // ediSegments.xml, and only then is the EDI file produced from the same data.
            ProcessEdi();
            _ediDataSegments.GetXml().WriteToFile("ediSegments.xml");
            GenerateEdiFiles();
        }

        private void GenerateEdiFiles()
        {
            WLEdiGenerator ediGenerator = new WLEdiGenerator(_ediDataSegments);
            // GetEdiFileName is evaluated here, so the folder creation and the ManifestFilePath
            // update on the request happen as part of generation.
            ediGenerator.TransformToEdiFormat(GetEdiFileName(), GetXsltFileName(),"TNL");
        }

        private EngineParams GetEngineParameter(string key)
        {
            // Returns null when no row has the key; every caller checks for null and either falls
            // back to a default or skips the value.
            return dataAccess.ComplexQuery<EngineParams>(x => x.Key == key).FirstOrDefault();
        }

        private void ProcessEdi()
        {
            CreateHeaderSegment();
            CreateShipmentSegments();
        }

        private void CreateHeaderSegment()
        {
            var headerSegment = new WLEdiAdmin();
            // Each header parameter is copied from its stored row when present, or else added with
            // a default value. The header therefore always carries exactly one TradePartnerId and
            // one OriginatedData entry, in that order.
            var tradePartner = GetEngineParameter("TradePartnerId");
            var engineParamsApiDataContract = new EngineParams { Items = new List<EngineParamsEngineParam>() };
            if (tradePartner != null)
                engineParamsApiDataContract.Items.Add(new EngineParamsEngineParam() { Id = tradePartner.Id.ToString(CultureInfo.InvariantCulture), Key = tradePartner.Key, KeyValue = tradePartner.KeyValue, Description = tradePartner.Description });
            else
                engineParamsApiDataContract.Items.Add(new EngineParamsEngineParam() {Key = "TradePartnerId", KeyValue = "US_TNTNFF01M"});

            var originatedData = GetEngineParameter("OriginatedData");
            if (originatedData != null)
                engineParamsApiDataContract.Items.Add(new EngineParamsEngineParam() { Id = originatedData.Id.ToString(CultureInfo.InvariantCulture), Key = originatedData.Key, KeyValue = originatedData.KeyValue, Description = originatedData.Description });
            else
                engineParamsApiDataContract.Items.Add(new EngineParamsEngineParam() { Key = "OriginatedData", KeyValue = "IS" });

            headerSegment.EngineParams = engineParamsApiDataContract;

            // The account is loaded by the carrier id parsed from the request. MapValues then
            // fills the data contract, which becomes the only item in the header's
            // CarrierAccounts.
            var carrierAccount = dataAccess.GetById<CarrierAccount>(carrierId);

            var carrierAccountDataContract = new CarrierAccountsCarrierAccount();
            Utilities.MapValues<CarrierAccount, CarrierAccountsCarrierAccount>(carrierAccount, ref carrierAccountDataContract);

            var carrierAccounts = new CarrierAccounts() { Items = new List<CarrierAccountsCarrierAccount>() };
            carrierAccounts.Items.Add(carrierAccountDataContract);

            headerSegment.CarrierAccounts = carrierAccounts;

            _ediDataSegments.Admin = headerSegment;
        }

        private void CreateShipmentSegments()
        {

            // Only rows of this manifest with at least one package are used. Ordering by tracking
            // number fixes the order of shipments in the output.
            List<VwTNTEdiShipDetail> vwTNTEDIShipDetail = dataAccess.GetLinqSource<VwTNTEdiShipDetail>()
             .Where(vship => vship.ManifestID == _manifestId && vship.Packagecount > 0).OrderBy(vship=>vship.TrackingNumber).ToList();

            var shipmentDetails = new WLEdiShipmentDetails();
            foreach (var shipDetail in vwTNTEDIShipDetail)
            {
                var dataContractShipmentDetail = new ShipmentDetail();
                Utilities.MapValues<VwTNTEdiShipDetail, ShipmentDetail>(shipDetail, ref dataContractShipmentDetail);
                // PackageDetails is filled here, before the loop body below, because
                // SetValuesFromPackageDetails totals over it.
                var entityModelShipmentDetail = new WLEdiShipmentDetail
                {
                    ShipmentDetail = dataContractShipmentDetail,
                    PackageDetails = GetPackageDetails(shipDetail.TrackingNumber)
                };
                // The division method returns the division code and hands back the service code
                // through the out parameter, with its first G removed when it had one.
                string divisionCodeAndServiceCode;
                dataContractShipmentDetail.DivisionCode = GetDivisionCodeAndServiceCode(shipDetail.ServiceId,out divisionCodeAndServiceCode);
                dataContractShipmentDetail.ServiceCode = divisionCodeAndServiceCode;
                dataContractShipmentDetail.SpecialServiceCodes = GetSpecialServiceCodes(shipDetail.SpecialServices);
                int containsHazardGoods;
                // The hazard flag is produced as a side result of building the instructions, so
                // both come from the same SpecialServices parsing.
                dataContractShipmentDetail.Instructions = GetShipmentInstructions(shipDetail, out containsHazardGoods);
                dataContractShipmentDetail.ContainsHazardGoods = containsHazardGoods;
                dataContractShipmentDetail.OriginInEU = IsOriginInEU(shipDetail) ? 1 : 0;
                // Runs last, so the totals derived from packages and articles overwrite any
                // weight, volume or declared value that MapValues copied from the view.
                SetValuesFromPackageDetails(ref entityModelShipmentDetail);
                shipmentDetails.Shipment.Add(entityModelShipmentDetail);
            }

            _ediDataSegments.Shipments = shipmentDetails;
        }

        private List<WLEdiPackageDetails> GetPackageDetails(string trackingNumber)
        {
            List<WLEdiPackageDetails> packageDetails = new List<WLEdiPackageDetails>();
            // Package rows must match both the tracking number and a shipment belonging to this
            // manifest. The id list is queried again for each tracking number.
            List<int> shipmentIds = GetShipmentIds(_manifestId);
            // Only these columns are projected. The anonymous rows go to MapValues to fill
            // PackageDetail, and each row's Id drives the article lookup.
            var packageRows = dataAccess.GetLinqSource<VWTNTEDIPACKDETAIL>().Where(packages => (packages.TrackingNumber == trackingNumber) && (shipmentIds.Contains(packages.ShipmentId))).Select(packages => new { packages.PackageOrder, packages.Description, packages.Weight, packages.Quantity, packages.Height, packages.Width, packages.Length, packages.Volume, packages.TrackingNumber, packages.PackageType, packages.ShipmentId,packages.ClientShipDatetime, packages.Id, packages.SpecialServices,packages.DImUnits,packages.UOM }).ToList();
            foreach (var package in packageRows)
            {
                var packageDataContract = new PackageDetail();
                Utilities.MapValues(package, ref packageDataContract);
                var packageEntity = new WLEdiPackageDetails
                {
                    PackageDetail = packageDataContract,
                    ArticleDetails = GetArticleDetails(package.Id)
                };
                packageDetails.Add(packageEntity);
            }

            return packageDetails;
        }

        private List<WLEdiArticleDetails> GetArticleDetails(int packageId)
        {
            // The view stores PackageId as text, so the integer id is converted with ToString for
            // the comparison.
            List<WLEdiArticleDetails> articleDetailsList = new List<WLEdiArticleDetails>();
            // Rows that share commodity, description, package, weight unit, origin country and
            // reference are merged into one article. Declared value, weights and quantity are
            // summed, and the unit price is averaged; for example two rows with unit price 5 give 5.
            var articleDetails = dataAccess.GetLinqSource<VwTNTEdiArticleDetail>()
                .Where(articleDetail => articleDetail.PackageId == packageId.ToString())
                .GroupBy(articleDetail =>
                    new
                    {
                        articleDetail.CommodityCode,
                        articleDetail.Description,
                        articleDetail.PackageId,
                        articleDetail.WeightUOM,
                        articleDetail.CountryOfOrigin,
                        articleDetail.PackageIdRef
                    }).Select(g =>
                        new
                        {
                            Description = g.Key.Description,
                            DeclaredValue = g.Sum(x => x.DeclaredValue),
                            UnitPrice = g.Average(x => x.UnitPrice),
                            Weight = g.Sum(x => x.Weight),
                            Quantity = g.Sum(x => x.Quantity),
                            PackageId = g.Key.PackageId,
                            CommodityCode = g.Key.CommodityCode,
                            WeightUOM=g.Key.WeightUOM,
                            PackageIdRef = g.Key.PackageIdRef,
                            CountryOfOrigin = g.Key.CountryOfOrigin,
                            TotalWeight=  g.Sum(x=>x.TotalWeight)
                        }).ToList();
            // Each grouped article becomes one ArticleDetail, and the list is returned in query
            // order.
            foreach (var articleDetail in articleDetails)
            {
                var articleDetailsDataContract = new ArticleDetail();
                Utilities.MapValues(articleDetail, ref articleDetailsDataContract);
                // The weight unit is upper-cased after mapping, so "kg" becomes "KG".
                articleDetailsDataContract.Weight_UOM = articleDetail.WeightUOM.ToUpper();
                var ediArticleDetails = new WLEdiArticleDetails
                {
                    ArticleDetail = articleDetailsDataContract
                };
                articleDetailsList.Add(ediArticleDetails);
            }

            return articleDetailsList;
        }

        private List<int> GetShipmentIds(int manifestId)
        {
            // Returns the ids of every shipment on the manifest; an empty list makes the package
            // query above return nothing.
            return dataAccess.GetLinqSource<Shipment>().Where(shipment => shipment.ManifestId == manifestId).Select(shipment => shipment.Id).ToList();
        }

        private string GetEdiFileName()
        {
            string fileName = string.Empty;
            DateTime now = DateTime.Now;
            // NFF mode builds the name from the UseNFFEDIFileName value. It adds an underscore,
            // then the four-digit year and two-digit month, day, hour, minute and second with no
            // separator, ending in ".0000".
            if (_useNffEdi)
            {
                var fileNameParam = GetEngineParameter("UseNFFEDIFileName");
                if (fileNameParam != null)
                {
                    fileName = string.Format("{0}_{1:0000}{2:00}{3:00}{4:00}{5:00}{6:00}.0000", fileNameParam.KeyValue, now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
                }
            }
            else
            {
                // Otherwise CustDepotNo is used, with an underscore between the date and the time
                // and the extension ".cci". Both patterns use local time from DateTime.Now.
                var custDepotNo = GetEngineParameter("CustDepotNo");
                if (custDepotNo != null)
                    fileName = string.Format("{0}_{1:0000}{2:00}{3:00}_{4:00}{5:00}{6:00}.cci", custDepotNo.KeyValue, now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
            }

            // The base folder comes from a system parameter, and the carrier code from the request
            // is added as a subfolder, which is created when it does not yet exist.
            string ediFilePath = WLHttpContext.GetOrResolveItem<IWLSystemParameters>().GetSystemParameter(WLSystemParameterEnum.TNTEdiFolderPathName);

            ediFilePath = Path.Combine(ediFilePath, _manifestRequest.CarrierCode);

            if (!Directory.Exists(ediFilePath))
            {
                Directory.CreateDirectory(ediFilePath);
            }
            ediFilePath = Path.Combine(ediFilePath, fileName);
            // The full path is also written back to the request, so the request carries the
            // location of the generated file.
            _manifestRequest.ManifestFilePath = ediFilePath;
            return ediFilePath;
        }

        private string GetXsltFileName()
        {
            return _useNffEdi ? NFFXsltFileName : XsltFileName;
        }

        private void SetValuesFromPackageDetails(ref WLEdiShipmentDetail shipmentDetail)
        {
            // Weight, volume and declared value all start at zero, so a shipment with no packages
            // gets three zero totals.
            double shipmentWeight = 0, shipmentVolume = 0, declaredValue = 0;
            foreach (var packageDetail in shipmentDetail.PackageDetails)
            {
                shipmentWeight += GetPackageWeight(packageDetail);
                shipmentVolume += GetPackageVolume(packageDetail);
                declaredValue += GetDeclaredValue(packageDetail);
            }

            shipmentDetail.ShipmentDetail.ShipmentWeight = shipmentWeight;
            shipmentDetail.ShipmentDetail.ShipmentVolume = shipmentVolume;
            shipmentDetail.ShipmentDetail.DeclaredValue = declaredValue;
        }

        private double GetPackageWeight(WLEdiPackageDetails packageDetails)
        {
            double packageWeight = packageDetails.PackageDetail.Weight;
            // The conversion only happens in NFF mode and only for unit LBS in any letter case: 22
            // becomes 10. Every other unit passes through unchanged.
            if (packageDetails.PackageDetail.UOM.ToUpper() == "LBS" && _useNffEdi) packageWeight = packageWeight / 2.2;
            return packageWeight;
        }

        private double GetPackageVolume(WLEdiPackageDetails packageDetails)
        {
            double dimensioningFactor = packageDetails.PackageDetail.Volume;
            // Volume is divided by 1,000,000 for CM and by 61023.37 for IN, in any letter case.
            // Any other unit keeps the stored value.
            switch (packageDetails.PackageDetail.DImUnits.ToUpper())
            {
                case "CM":
                    dimensioningFactor = dimensioningFactor / 1000000;
                    break;
                case "IN":
                    dimensioningFactor = dimensioningFactor / 61023.37;
                    break;
            }
            // The result is floored at 0.001. For example, a CM volume of 500 gives 0.0005, which
            // is raised to 0.001, so no package adds less than that.
            if (dimensioningFactor < .001) dimensioningFactor = .001;
            return dimensioningFactor;
        }

        private double GetDeclaredValue(WLEdiPackageDetails packageDetails)
        {
            double declaredValue = 0;
            // Sums the article declared values, which are already summed per article group in
            // GetArticleDetails.
            foreach (var article in packageDetails.ArticleDetails)
            {
                declaredValue += article.ArticleDetail.DeclaredValue;
            }
            return declaredValue;
        }

        /// <summary>
        /// If the service code contains "G" anywhere, the division becomes "G" and the code loses
        /// that "G", so "G15" becomes "15". Otherwise the division comes from the
        /// carrier account's TNT NL record, and stays empty if there is none.
        /// </summary>
        private string GetDivisionCodeAndServiceCode(int serviceId, out string serviceCode)
        {
            // Only the first G is removed, so "G15" becomes "15" and the division is "G".
            serviceCode = WLCarrierCodes.WLCarrierCodes.GetServiceCode(serviceId);

            string divisionCode = string.Empty;
            if (serviceCode.Contains("G"))
            {
                divisionCode = "G";
                serviceCode = serviceCode.Remove(serviceCode.IndexOf("G"), 1);
            }
            else
            {
                // The TNT NL carrier record is matched by carrier account id, and the first match
                // supplies the division code.
                var carrier = dataAccess.ComplexQuery<TNTNLCarrier>(c => c.CarrierAccountId == carrierId).FirstOrDefault();
                if (carrier != null)
                    divisionCode = carrier.DivisionCode;
            }
            return divisionCode;
        }

        private string GetShipmentInstructions(VwTNTEdiShipDetail shipDetail, out int containsHazardGoods)
        {
            string instruction = string.Empty;
            // There are three outcomes by UseNFFEDIInstruction. With "0", a fixed dangerous-goods
            // text is returned when hazardous, and the stored instructions otherwise. With "1",
            // text is set only for TermOfSale 2 or 3. When the row is missing or holds any other
            // value, the result is empty.
            var useNFFEDIInstruction = GetEngineParameter("UseNFFEDIInstruction");
            // The out value is set before any branch, so the hazard flag is filled whatever the
            // instruction setting.
            containsHazardGoods = IsShipmentContainsHazardGoods(shipDetail);

            if (useNFFEDIInstruction != null && useNFFEDIInstruction.KeyValue == "0")
            {
                if (containsHazardGoods == 1) return "DANGEROUS GOODS AS PER ATTACHED DGD";
                else return shipDetail.Instructions;
            }
            else if (useNFFEDIInstruction != null && useNFFEDIInstruction.KeyValue == "1")
            {
                if (shipDetail.TermOfSale == 2) instruction = "Duty paid (DDP)";
                else if (shipDetail.TermOfSale == 3) instruction = "Duty free (DDU)";
            }

            return instruction;
        }
        /// <summary>
        /// Returns 1 if any ';'-separated entry, taken up to '(' and trimmed, parses to one of the
        /// three dangerous-goods option ids. Entries that do not parse become 0, and null or empty
        /// input gives 0.
        /// </summary>
        public int IsShipmentContainsHazardGoods(VwTNTEdiShipDetail shipDetail)
        {
            int containsHazardGoods = 0;
            
            if (!string.IsNullOrEmpty(shipDetail.SpecialServices))
            {
                var specialServiceList = shipDetail.SpecialServices.Split(';');
                foreach (var specialService in specialServiceList)
                {
                    long specialServiceId;
                    long.TryParse(specialService.Split('(')[0].Trim(), out specialServiceId);
                    if (specialServiceId == (long)WLOptions.DangerousGoodsExceptedQuantity || specialServiceId == (long)WLOptions.DangerousGoodsHazardous || specialServiceId == (long)WLOptions.DangerousGoodsLimitedQuantity)
                    {
                        containsHazardGoods = 1;
                    }
                }
            }
            return containsHazardGoods;
        }
        private string GetSpecialServiceCodes(string input)
        {
            // Builds space-terminated codes with each code appearing at most once. Replace before
            // Append moves an existing code to the end, so entries for HZ, LQ and HZ again give
            // "LQ HZ ".
            string[] values = new string[0];
            if (!string.IsNullOrEmpty(input)) values = input.Split(';');
            StringBuilder serviceCode = new StringBuilder();
            foreach (var value in values)
            {
                long specialServiceId;
                // Each entry is read like in IsShipmentContainsHazardGoods: the text before '(' is
                // trimmed and parsed, and anything unparsable becomes 0 and matches no code.
                long.TryParse(value.Split('(')[0].Trim(), out specialServiceId);

                // This id is mapped to the priority id so that it yields the "PR" code below.
                if (specialServiceId == 8589934592)
                    specialServiceId = (long)WLOptions.Priority;

                // The dry ice code is left out whenever the raw input text contains the hazardous
                // option id as a substring anywhere, not only as a whole entry.
                bool isDocSpecService = input.Contains(((long)WLOptions.DangerousGoodsHazardous).ToString());

                if (specialServiceId == (long)WLOptions.DangerousGoodsHazardous)
                {
                    serviceCode.Replace("HZ ", string.Empty);
                    serviceCode.Append("HZ ");
                }
                if (specialServiceId == (long)WLOptions.DryIce && !isDocSpecService)
                {
                    serviceCode.Replace("DI ", string.Empty);
                    serviceCode.Append("DI ");
                }
                if (specialServiceId == (long)WLOptions.DangerousGoodsLimitedQuantity)
                {
                    serviceCode.Replace("LQ ", string.Empty);
                    serviceCode.Append("LQ ");
                }
                if (specialServiceId == (long)WLOptions.DangerousGoodsExceptedQuantity)
                {
                    serviceCode.Replace("EQ ", string.Empty);
                    serviceCode.Append("EQ ");
                }

                if (specialServiceId == (long)WLOptions.Priority)
                {
                    serviceCode.Replace("PR ", string.Empty);
                    serviceCode.Append("PR ");
                }
            }
            return serviceCode.ToString();
        }

        /// <summary>
        /// Looks up the receiver country in the EC table. A country with no rows counts as outside
        /// the EU. Otherwise the result is true unless a row's exception city matches the receiver
        /// city, the FR-only zip check below applies, or the country is one of the listed non-EU ones.
        /// </summary>
        private bool IsOriginInEU(VwTNTEdiShipDetail shipDetail)
        {
            bool originInEu = true;
            var ecAndEhCountries = dataAccess.GetLinqSource<EC>()
                                               .Where(ec => ec.CountryCode.ToUpper() == shipDetail.ReceiverCountry.ToUpper())
                                               .Select(ec => new EC()
                                               {
                                                   CountryCode = ec.CountryCode,
                                                   CountryName = ec.CountryName,
                                                   ExceptionCity = ec.ExceptionCity,
                                                   ExceptionMinZip = ec.ExceptionMinZip,
                                                   ExceptionMaxZip = ec.ExceptionMaxZip
                                               }).ToList();

            // No rows for the receiver country means false without checking anything else.
            if (ecAndEhCountries.Count > 0)
            {
                foreach (var record in ecAndEhCountries)
                {
                    // A row with a non-empty exception city equal to the receiver city gives
                    // false. The comparison is exact and case-sensitive.
                    if (!string.IsNullOrEmpty(record.ExceptionCity) && shipDetail.ReceiverCity == record.ExceptionCity)
                    {
                        originInEu = false;
                    }
                    // The zip range check runs only for FR receivers and only on rows whose
                    // exception city and both zip bounds are set. Zips that do not parse become 0.
                    // For example, receiver zip 20100 with bounds 20000 to 20999 gives false.
                    if (!string.IsNullOrEmpty(record.ExceptionCity) && !string.IsNullOrEmpty(record.ExceptionMinZip) && !string.IsNullOrEmpty(record.ExceptionMaxZip) && !string.IsNullOrEmpty(shipDetail.ReceiverCountry) && shipDetail.ReceiverCountry.ToUpper() == "FR")
                    {
                        int receiverZip;
                        int.TryParse(shipDetail.ReceiverZip, out receiverZip);
                        int exMaxZip, exMinZip;
                        int.TryParse(record.ExceptionMaxZip, out exMaxZip);
                        int.TryParse(record.ExceptionMinZip, out exMinZip);
                        if (exMinZip <= receiverZip && exMaxZip >= receiverZip)
                        {
                            originInEu = false;
                        }
                    }
                    // These countries have rows in the EC table but count as outside the EU.
                    if (originInEu)
                    {
                        var countryCode = shipDetail.ReceiverCountry.ToUpper();
                        // Once false, the result never returns to true, but the loop still runs
                        // through every row.
                        if (countryCode == "NO" || countryCode == "CH" || countryCode == "GB3" || countryCode == "AX" || countryCode == "IC")
                        {
                            originInEu = false;
                        }
                    }

                }
            }
            else
            {
                originInEu = false;
            }

            return originInEu;
        }

    }
}
