// Stand-in for the host's WLInterfaces library: the flow contracts the host calls and the
// services it hands to a module. Own code, written from what the module calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using WLApiDataContract;
using WLEnumerators;

namespace WLInterfaces
{
    public interface IWLFlow : IDisposable
    {
        void Execute();
    }

    public interface IWLRateFlow : IWLFlow { }

    public interface IWLShipFlow : IWLFlow { }

    public interface IWLVoidFlow : IWLFlow { }

    public interface IWLManifestPostFlow : IWLFlow { }

    public interface IWLApiManifestPostFlow : IWLFlow { }

    public interface IWLDataAccess
    {
        IQueryable<T> GetLinqSource<T>();
        IQueryable<T> ComplexQuery<T>(Expression<Func<T, bool>> predicate);
        T GetById<T>(int id);
        IEnumerable<T> GetAll<T>();
        void ExecuteStoredProcedure<T>(T procedure, int timeout);
    }

    public interface IWLSystemParameters
    {
        string GetSystemParameter(WLSystemParameterEnum parameter);
    }

    public interface IWLLogger
    {
        void Error(string message, Exception exception, WLLogSource source);
    }

    /// <summary>The host's manifest report renderer.</summary>
    public interface ICrystalReportHandler
    {
        int ManifestID { get; set; }
        bool NeedCrystalReportToBase64Conversion { get; set; }
        WLRatingEngine RatingEngineName { get; set; }
        List<ManifestReport> Execute();
    }
}
