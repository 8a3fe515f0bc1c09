/*
 * Maps numeric UniLab error codes to English messages through one static dictionary. The
 * dictionary is built on the first read of UniLabErrorCodeMap and kept for every later read. The
 * private field is the cache, and the public getter is the only shown code that reads or fills it,
 * so all callers share one instance. Keys run from 3001 to 4012 with wide gaps, for example
 * nothing between 3005 and 3102, so a code outside the listed set has no entry.
 */
using System;
using System.Collections.Generic;

namespace WLTNTNLModel
{
    /// <summary>
    /// Holds no instance state; all of its data is reached through the static property, so creating
    /// an instance gives no extra access.
    /// </summary>
    public class WLTNTNLUnilabErrorCode
    {
        /// <summary>
        /// Null until the first read of UniLabErrorCodeMap, which assigns it. After a successful
        /// first read it always points to the same dictionary object.
        /// </summary>
        private static Dictionary<long, string> UniLabErrorCode;

        /// <summary>
        /// Returns the shared, mutable Dictionary itself, so any Add, Remove or indexer assignment
        /// a caller makes is seen by every later reader in the process. Lookups compare long keys
        /// exactly. For example, 3104 yields "No PieceNumber is specified.", while an absent key
        /// such as 3006 makes the indexer throw KeyNotFoundException and makes TryGetValue return
        /// false. Int codes convert implicitly to long for lookup.
        /// </summary>
        public static Dictionary<long, string> UniLabErrorCodeMap
        {
            // The first call pays for building roughly seventy entries. Later calls only test the
            // field and return it.
            get
            {
                // When the field is non-null, the ?? operator returns it at once. Otherwise the
                // assignment expression stores the new dictionary and also yields it as the
                // result. The collection initializer calls Add for each pair, so a repeated key,
                // such as a second 3104 entry, throws ArgumentException on the first read. Because
                // the exception is raised before the assignment finishes, the field stays null and
                // every later read rebuilds and throws again. Messages are stored exactly as
                // written, including the text of 3148, which spans several sentences.
                return UniLabErrorCode
                    ?? (UniLabErrorCode = new Dictionary<long, string>()
                                              {
                                                  {
                                                      3001L,
                                                      "Unilab was unable to load the LAAA0632.DLL."
                                                      },
                                                  {
                                                      3002L,
                                                      "Expected entry point in Unilab DLL not found."
                                                      },
                                                  {
                                                      3003L,
                                                      "The operation requested by the application is not allowed in this context."
                                                      },
                                                  {
                                                      3004L,
                                                      "The PrinterDriver is not specified."
                                                      },
                                                  {
                                                      3005L,
                                                      "The PrinterAddress is not specified."
                                                      },
                                                  {
                                                      3102L,
                                                      "The specified number of pieces exceeds the maximum of 99."
                                                      },
                                                  {
                                                      3103L,
                                                      "The LaroseDepot specified is unknown."
                                                      },
                                                  {
                                                      3104L,
                                                      "No PieceNumber is specified."
                                                      },
                                                  {
                                                      3105L,
                                                      "Both DestinationPostCode and DestinationTown are not filled in."
                                                      },
                                                  {
                                                      3106L,
                                                      "The DeliveryZone used is not valid."
                                                      },
                                                  {
                                                      3107L,
                                                      "No ConnoteNumber is specified."
                                                      },
                                                  {
                                                      3108L,
                                                      "No Product is specified."
                                                      },
                                                  {
                                                      3116L,
                                                      "The action requested by the application is not allowed in this context."
                                                      },
                                                  {
                                                      3117L,
                                                      "An error occurred in the given call sequence."
                                                      },
                                                  {
                                                      3118L,
                                                      "The application is using a SystemType that is outside the acceptable range."
                                                      },
                                                  {
                                                      3119L,
                                                      "A mandatory field was not filled."
                                                      },
                                                  {
                                                      3123L,
                                                      "The Product specified is invalid."
                                                      },
                                                  {
                                                      3124L,
                                                      "No routing is found for the Product/Destination combination."
                                                      },
                                                  {
                                                      3126L,
                                                      "The supplied ProductOption is not valid for this Product."
                                                      },
                                                  {
                                                      3127L,
                                                      "The supplied ProductOption is not supported by the destination depot."
                                                      },
                                                  {
                                                      3128L,
                                                      "The NumberOfPieces is not specified."
                                                      },
                                                  {
                                                      3129L,
                                                      "The supplied HazardCode is not valid."
                                                      },
                                                  {
                                                      3130L,
                                                      "The supplied DestinationCountry is not valid."
                                                      },
                                                  {
                                                      3131L,
                                                      "The supplied CurrencyCode is not valid."
                                                      },
                                                  {
                                                      3132L,
                                                      "The application failed to specify an InvoiceValue."
                                                      },
                                                  {
                                                      3133L,
                                                      "UniLab failed to convert the LMH value for the destination airport. Either no currency code is defined or exchange is missing."
                                                      },
                                                  {
                                                      3140L,
                                                      "Insufficient information supplied for version module."
                                                      },
                                                  {
                                                      3141L,
                                                      "Failed to create the BarcodeValue."
                                                      },
                                                  {
                                                      3142L,
                                                      "Failed to access the BusLocTable (XGRBLT01)."
                                                      },
                                                  {
                                                      3143L,
                                                      "No SortSplitCode defined for Destination Business Location in BusLocTable."
                                                      },
                                                  {
                                                      3144L,
                                                      "The supplied ConnoteNumber is invalid."
                                                      },
                                                  {
                                                      3145L, "An invalid PickupDate is specified."
                                                      },
                                                  {
                                                      3146L,
                                                      "The supplied OriginDepot is not valid."
                                                      },
                                                  {
                                                      3147L,
                                                      "The supplied DestinationDepot is not valid."
                                                      },
                                                  {
                                                      3148L,
                                                      "The user needs to select whether this is a late pickup (unAirRouting) due to the fact the application had set the LatePickup field to unUserDecision and the routing determined this is a late pickup destination.Validate again with this time the LatePickup set to either unAirRouting (= late pickup) or unRoadRouting (pickup next day)."
                                                      },
                                                  {
                                                      3170L,
                                                      "A domestic Product is used on a non- domestic shipment."
                                                      },
                                                  {
                                                      3171L,
                                                      "No routing can be performed since an exception is defined on the Origin side."
                                                      },
                                                  {
                                                      3172L,
                                                      "No routing can be performed since an exception is defined on the Destination side."
                                                      },
                                                  {
                                                      3173L,
                                                      "No routing is found for the Origin/Destination/Day of the week/Product combination."
                                                      },
                                                  {
                                                      3300L,
                                                      "Used as base error for all LMF errors."
                                                      },
                                                  {
                                                      3301L,
                                                      "The supplied DestinationPostcode is invalid."
                                                      },
                                                  {
                                                      3302L,
                                                      "The supplied DestinationTownname is invalid."
                                                      },
                                                  {
                                                      3303L,
                                                      "Failed to locate ADT data in Country info table XXRINT01."
                                                      },
                                                  {
                                                      3304L,
                                                      "The supplied DestinationPostcode and DestinationTown are both invalid."
                                                      },
                                                  {
                                                      3306L,
                                                      "No service definition found for the postcode range."
                                                      },
                                                  {
                                                      3307L,
                                                      "Failed to locate Country Only Known data in XXROKT01"
                                                      },
                                                  {
                                                      3308L,
                                                      "No link exists between the found town and postcode."
                                                      },
                                                  {
                                                      3309L,
                                                      "No town name is defined for the supplied DestinationPostcode"
                                                      },
                                                  {
                                                      3310L,
                                                      "The supplied DestinationTownname is invalid for the DestinationPostcode."
                                                      },
                                                  {
                                                      3311L,
                                                      "The supplied DestinationPostcode is invalid for the DestinationTownname."
                                                      },
                                                  {
                                                      3312L,
                                                      "The CountryOnlyKnown service definition is not allowed within this context."
                                                      },
                                                  {
                                                      3313L,
                                                      "More towns exist for the given DestinationPostcode."
                                                      },
                                                  {
                                                      3314L,
                                                      "The DestinationPostcode was not supplied and for the given DestinationTownname."
                                                      },
                                                  {
                                                      3800L,
                                                      "Call XXCSDT failed."
                                                      },
                                                  {
                                                      3900L,
                                                      "Internal LMF error."
                                                      },
                                                  {
                                                      3901L,
                                                      "Parameter error."
                                                      },
                                                  {
                                                      4000L,
                                                      "XXC212 - Action error."
                                                      },
                                                  {
                                                      4001L,
                                                      "XXC212 - Parameter error."
                                                      },
                                                  {
                                                      4002L,
                                                      "XXC212 - Call XXC20005 error."
                                                      },
                                                  {
                                                      4003L,
                                                      "XXC212 - Call XXC2009 error."
                                                      },
                                                  {
                                                      4004L,
                                                      "XXC212 - Call XXC200 error."
                                                      },
                                                  {
                                                      4005L,
                                                      "XXC212 - Call XXCSDT error."
                                                      },
                                                  {
                                                      4006L,
                                                      "XXC212 - Call XXCTWT error."
                                                      },
                                                  {
                                                      4007L,
                                                      "XXC212 - Call XXCTNT error."
                                                      },
                                                  {
                                                      4008L,
                                                      "XXC212 - Call XXCINT error."
                                                      },
                                                  {
                                                      4009L,
                                                      "XXC212 - Call XXCOKT error."
                                                      },
                                                  {
                                                      4010L,
                                                      "XXC212 - Call XXCOST error."
                                                      },
                                                  {
                                                      4011L,
                                                      "XXC212 - Call XXCPOST error."
                                                      },
                                                  {
                                                      4012L,
                                                      "XXC212 - Call XXC201 error."
                                                      }
                                              });
            }
        }

    }
}
