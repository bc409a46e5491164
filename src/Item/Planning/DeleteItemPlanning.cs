/*
 * Describes a delete call whose identifier is an eBay item key's kItem value, and judges the
 * response only by its error notifications: OnResult reports success unless the result carries at
 * least one error.
 */
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Generator;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Model;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Model.Request;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Model.Result;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Sync.eBay;

using System.Linq;
using CYLATRO.Wawi.Contracts.Windows;
using CYLATRO.Data.Contracts.Keys;

namespace CYLATRO.Wawi.EazyAuction.Synchronization.Ebay.Item.Planning
{
    [Call(PlattformType.Sync, RequestMethod.Delete, name: "item", methodTypeName: "planning")]
    public class DeleteItemPlanning : IEbayCallDeleteItemPlanning
    {
        private readonly IMessageWindowService _messageWindowService;

        public DeleteItemPlanning(IMessageWindowService messageWindowService)
        {
            _messageWindowService = messageWindowService;
            // Until SetEbayItem is called the identifier stays "1", so a request built before then
            // carries "1" rather than any item's key.
            Identifier = "1";
        }

        // Properties
        [CallIdentifier]
        public string Identifier { get; private set; }



        // Methods
        public void SetEbayItem(EbayItemKey key)
        {
            Identifier = key.kItem.ToString();
        }

        public bool OnResult(ResultModel<object> result)
        {
            // A null error list counts as no errors: Error?.Any() yields null, ?? false turns that
            // into false, and the negation returns true.
            return !(result.Notifications.Error?.Any() ?? false);
        }
    }
}
