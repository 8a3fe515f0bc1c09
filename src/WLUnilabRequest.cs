using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using WLXmlWrapper;

namespace WLTNTNLModel
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class WLUnilabRequest : XMLWrapperModelBase<WLUnilabRequest>
    {
        #region Fields
        private string ClientAccountField;
        private string DestinationCountryIdField;
        private string DestinationPostCodeField;
        private string DestinationTownField;
        private DateTime DispatchDateField;
        private int EndPieceNumberField;
        private int GrossWeightField;
        private bool HazardousField;
        private string InvoiceCurrencyField;
        private string InvoiceValueField;
        private string LaroseDepotField;
        private int NumberOfPiecesField;
        private bool OptionReverseField;
        private string OriginDepotField;
        private DateTime PickupDateField;
        private int PieceNumberField;
        private bool SortBulIdReverseField;
        private bool ValueCodeReverseField;

        private string latePickupFlagField;
        private UnilabError errorField;
        #endregion

        #region Properties

        public string LatePickupFlag
        {
            get
            {
                return this.latePickupFlagField;
            }
            set
            {
                this.latePickupFlagField = value;
            }
        }

        public string ClientAccount
        {
            get
            {
                return this.ClientAccountField;
            }
            set
            {
                this.ClientAccountField = value;
            }
        }

        public string DestinationCountryId
        {
            get
            {
                return this.DestinationCountryIdField;
            }
            set
            {
                this.DestinationCountryIdField = value;
            }
        }

        public string DestinationPostCode
        {
            get
            {
                return this.DestinationPostCodeField;
            }
            set
            {
                this.DestinationPostCodeField = value;
            }
        }

        public string DestinationTown
        {
            get
            {
                return this.DestinationTownField;
            }
            set
            {
                this.DestinationTownField = value;
            }
        }

        public DateTime DispatchDate
        {
            get
            {
                return this.DispatchDateField;
            }
            set
            {
                this.DispatchDateField = value;
            }
        }

        public int EndPieceNumber
        {
            get
            {
                return this.EndPieceNumberField;
            }
            set
            {
                this.EndPieceNumberField = value;
            }
        }

        public int GrossWeight
        {
            get
            {
                return this.GrossWeightField;
            }
            set
            {
                this.GrossWeightField = value;
            }
        }

        public bool Hazardous
        {
            get
            {
                return this.HazardousField;
            }
            set
            {
                this.HazardousField = value;
            }
        }

        public string InvoiceCurrency
        {
            get
            {
                return this.InvoiceCurrencyField;
            }
            set
            {
                this.InvoiceCurrencyField = value;
            }
        }

        public string InvoiceValue
        {
            get
            {
                return this.InvoiceValueField;
            }
            set
            {
                this.InvoiceValueField = value;
            }
        }

        public string LaroseDepot
        {
            get
            {
                return this.LaroseDepotField;
            }
            set
            {
                this.LaroseDepotField = value;
            }
        }

        public int NumberOfPieces
        {
            get
            {
                return this.NumberOfPiecesField;
            }
            set
            {
                this.NumberOfPiecesField = value;
            }
        }

        public bool OptionReverse
        {
            get
            {
                return this.OptionReverseField;
            }
            set
            {
                this.OptionReverseField = value;
            }
        }

        public string OriginDepot
        {
            get
            {
                return this.OriginDepotField;
            }
            set
            {
                this.OriginDepotField = value;
            }
        }

        public DateTime PickupDate
        {
            get
            {
                return this.PickupDateField;
            }
            set
            {
                this.PickupDateField = value;
            }
        }

        public int PieceNumber
        {
            get
            {
                return this.PieceNumberField;
            }
            set
            {
                this.PieceNumberField = value;
            }
        }

        public bool SortBulIdReverse
        {
            get
            {
                return this.SortBulIdReverseField;
            }
            set
            {
                this.SortBulIdReverseField = value;
            }
        }

        public bool ValueCodeReverse
        {
            get
            {
                return this.ValueCodeReverseField;
            }
            set
            {
                this.ValueCodeReverseField = value;
            }
        }

        public UnilabError Error
        {
            get { return errorField; }
            set { errorField = value; }
        }
        #endregion
    }
}
