// Stand-in for the host's contracts, which are not public: the call interfaces, the attributes
// that the host's call generator reads, the models and the host's services.
using System;
using System.Collections.Generic;
using System.Net;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Model;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Model.Request;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Model.Result;

namespace CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call
{
    public enum PlattformType
    {
        Sync,
        Shop
    }

    public enum CallParameterType
    {
        Value,
        File
    }
}

namespace CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Model.Request
{
    public enum RequestMethod
    {
        Post,
        Put,
        Delete
    }
}

namespace CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Generator
{
    public class CallAttribute : Attribute
    {
        public CallAttribute(PlattformType plattformType, RequestMethod requestMethod, string name = null, string methodTypeName = null, string callName = null)
        {
            PlattformType = plattformType;
            RequestMethod = requestMethod;
            Name = name;
            MethodTypeName = methodTypeName;
            CallName = callName;
        }

        public PlattformType PlattformType { get; }
        public RequestMethod RequestMethod { get; }
        public string Name { get; }
        public string MethodTypeName { get; }
        public string CallName { get; }
    }

    public class CallParameterAttribute : Attribute
    {
        public CallParameterAttribute(string name, int order, CallParameterType type = CallParameterType.Value)
        {
            Name = name;
            Order = order;
            Type = type;
        }

        public string Name { get; }
        public int Order { get; }
        public CallParameterType Type { get; }
    }

    public class CallIdentifierAttribute : Attribute
    {
    }
}

namespace CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Model
{
    public class NotificationsModel
    {
        public List<string> Error { get; set; }
    }
}

namespace CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Model.Result
{
    public class ResultModel<T>
    {
        public HttpStatusCode Status { get; set; }
        public T Data { get; set; }
        public NotificationsModel Notifications { get; set; } = new NotificationsModel();
    }
}

namespace CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Sync.eBay
{
    public class SynchronizeModel
    {
    }

    public class UploadPicturesModel
    {
    }

    public interface ISynchronize
    {
        int LoadStoreCategories { get; set; }
        int LoadDiscountProfiles { get; set; }
        SynchronizeModel ResultSynchronizeModel { get; set; }
        bool OnResult(ResultModel<SynchronizeModel> result);
    }

    public interface IUploadPictures
    {
        void AddImage(byte[] bytes);
        void SetImage(int index, byte[] bytes);
        void SetEbayItem(EbayItemKey ebayItemKey);
        int CountImages();
        bool OnResult(ResultModel<UploadPicturesModel> result);
    }

    public interface IEbayCallDeleteItemPlanning
    {
        void SetEbayItem(EbayItemKey key);
        bool OnResult(ResultModel<object> result);
    }
}

namespace CYLATRO.Wawi.Contracts.Windows
{
    public interface IMessageWindowService
    {
    }

    public class MessageWindowService : IMessageWindowService
    {
    }
}

namespace CYLATRO.Data.Contracts.Keys
{
    public class EbayItemKey
    {
        public EbayItemKey(int kItem)
        {
            this.kItem = kItem;
        }

        public int kItem { get; }
    }
}
