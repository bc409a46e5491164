/*
 * Posts a synchronize call carrying two integer parameters, loadStoreCategories and
 * loadDiscountProfiles, and keeps the returned data for the caller. OnResult stores result.Data
 * before checking the status, so the data is kept even when the status is not 200 OK.
 * ResultSynchronizeModel stays null until OnResult has run.
 */
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Generator;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Model;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Model.Request;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Model.Result;

using ISynchronize = CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Sync.eBay.ISynchronize;
using SynchronizeModel = CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Sync.eBay.SynchronizeModel;

namespace CYLATRO.Wawi.EazyAuction.Synchronization.Ebay
{
    [Call(PlattformType.Sync, RequestMethod.Post, callName: "synchronize")]
    public class Synchronize : ISynchronize
    {
        private SynchronizeModel _resultSynchronizeModel;

        // Properties
        [CallParameter("loadStoreCategories", 1)]
        public int LoadStoreCategories { get; set; }
        [CallParameter("loadDiscountProfiles", 2)]
        public int LoadDiscountProfiles { get; set; }

        public bool OnResult(ResultModel<SynchronizeModel> result)
        {
            _resultSynchronizeModel = result.Data;
            return result.Status == System.Net.HttpStatusCode.OK;
        }

        public SynchronizeModel ResultSynchronizeModel
        {
            get => _resultSynchronizeModel; 
            // The setter always throws, so the value can only come from OnResult.
            set => throw new System.Exception();
        }
    }
}
