/*
 * Holds the user-facing error messages as const strings, so callers identify an error by member
 * name and show its text. Because they are const, each text is copied into every compiled caller,
 * so a changed text reaches another assembly only once that assembly is rebuilt.
 */
namespace WLTNTNLModel
{
    /// <summary>
    /// Messages of the errors the TNT NL flows raise.
    /// </summary>
    public static class WLTNTNLErrorCode
    {
        /// <summary>
        /// Each member holds only the message text, with no numeric code, so renaming a member
        /// breaks every caller that refers to it.
        /// </summary>
        public const string ErrorTNTNLConfiguration = "The TNT NL carrier account is not set up for this ship via.";

        public const string ErrorMissingCityStateZip = "The destination needs a city, a state or a postal code.";

        public const string ErrorPackageDetailMissing = "The package details are missing.";

        public const string ErrorInvalidTrackingNumber = "The tracking number is not valid.";

        public const string ErrorInvalidDimensionUnit = "TNT NL accepts dimensions in centimetres only.";

        public const string ErrorInvalidWeight = "The shipment weight must be greater than zero.";

        public const string ErrorInvalidDryIceWeight = "The dry ice weight must be greater than zero.";

        public const string ErrorWeightMOreThanDryIce = "The dry ice weight cannot be more than the package weight.";

        public const string ErrorLimitedQuanitity = "Dangerous goods cannot be shipped with the service G412.";

        public const string ErrorInvalidServiceWithDocs = "This service cannot carry documents; choose a document service.";

        public const string ErrorInvalidServiceDoxWithoutDocs = "This service carries documents only; mark the shipment as a document shipment.";

        public const string ErrorInvalidDeclareValue = "A declared value is required for a destination outside the EU.";

        public const string ErrorRateUnitNotFound = "No rate is found for this service, zone and weight.";

        public const string ErrorZoneNotServe = "TNT NL does not serve this destination.";

        public const string ErrorInvalidDimension = "The package dimensions are required.";

        public const string ErrorInvalidPackageCount = "The package order is greater than the expected package count.";
    }
}
