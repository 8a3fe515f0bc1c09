// Stand-in for the host's data access and system parameter services: in-memory tables and
// settings loaded from the host's XML data file (one element per row, named after its entity,
// with the row's values as attributes; one SystemParameter element per setting). Own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Linq;
using WLEntityModel;
using WLEnumerators;

namespace WLInterfaces
{
    public class WLDataAccess : IWLDataAccess
    {
        private readonly Dictionary<Type, IList> tables = new Dictionary<Type, IList>();

        public WLDataAccess(string dataFile)
        {
            foreach (XElement element in XDocument.Load(dataFile).Root.Elements())
            {
                Type type = typeof(TNTNLCarrier).Assembly.GetType("WLEntityModel." + element.Name.LocalName);
                if (type == null)
                {
                    continue;
                }
                object row = Activator.CreateInstance(type);
                foreach (XAttribute attribute in element.Attributes())
                {
                    var property = type.GetProperty(attribute.Name.LocalName);
                    Type valueType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    property.SetValue(row, Convert.ChangeType(attribute.Value, valueType, CultureInfo.InvariantCulture));
                }
                Table(type).Add(row);
            }
        }

        private IList Table(Type type)
        {
            IList table;
            if (!tables.TryGetValue(type, out table))
            {
                table = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
                tables[type] = table;
            }
            return table;
        }

        public IQueryable<T> GetLinqSource<T>()
        {
            return ((List<T>)Table(typeof(T))).AsQueryable();
        }

        public IQueryable<T> ComplexQuery<T>(Expression<Func<T, bool>> predicate)
        {
            return GetLinqSource<T>().Where(predicate);
        }

        public T GetById<T>(int id)
        {
            var idProperty = typeof(T).GetProperty("Id");
            return GetAll<T>().FirstOrDefault(row => (int)idProperty.GetValue(row) == id);
        }

        public IEnumerable<T> GetAll<T>()
        {
            return (List<T>)Table(typeof(T));
        }

        /// <summary>
        /// Runs spGetNextTNTNLTrackingNumber: hands out the account's next number and advances it,
        /// or "-1" once the range is spent.
        /// </summary>
        public void ExecuteStoredProcedure<T>(T procedure, int timeout)
        {
            var trackingProcedure = (spGetNextTNTNLTrackingNumber)(object)procedure;
            var account = GetById<CarrierAccount>(trackingProcedure.CarrierId);
            long next, last;
            if (account == null || !long.TryParse(account.TrackingNumber, out next) || !long.TryParse(account.TrackingTo, out last) || next > last)
            {
                trackingProcedure.TrackingNumber = "-1";
                return;
            }
            trackingProcedure.TrackingNumber = account.TrackingNumber;
            account.TrackingNumber = (next + 1).ToString(CultureInfo.InvariantCulture).PadLeft(account.TrackingNumber.Length, '0');
        }
    }

    public class WLSystemParameters : IWLSystemParameters
    {
        private readonly Dictionary<string, string> parameters;

        public WLSystemParameters(string dataFile)
        {
            parameters = XDocument.Load(dataFile).Root.Elements("SystemParameter")
                .ToDictionary(p => (string)p.Attribute("Name"), p => (string)p.Attribute("Value"));
        }

        public string GetSystemParameter(WLSystemParameterEnum parameter)
        {
            string value;
            parameters.TryGetValue(parameter.ToString(), out value);
            return value;
        }
    }
}
