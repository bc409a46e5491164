/*
 * Collects up to 50 images for an item, keyed by 1-based slot numbers, and sends them as file
 * parameters in a PUT call identified by the item's kItem value. AddImage appends after the
 * highest used slot, and SetImage writes or replaces a chosen slot. Both refuse to grow the set
 * past the cap. OnResult empties the collection whatever the outcome and reports success only for
 * HTTP 201 Created.
 */
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Generator;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Model;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Model.Request;
using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Call.Model.Result;
using System.Linq;

using CYLATRO.Data.Contracts.Keys;
using System.Collections.Generic;
using System;

using IUploadPictures = CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Sync.eBay.IUploadPictures;
using UploadPicturesModel = CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Sync.eBay.UploadPicturesModel;

namespace CYLATRO.Wawi.EazyAuction.Synchronization.Ebay.Pictures
{
    [Call(PlattformType.Shop, RequestMethod.Put, callName: "pictures")]
    public class UploadPictures : IUploadPictures
    {
        private const int MaxImages = 50;

        // Properties
        [CallParameter("image", 1, CallParameterType.File)]
        public IDictionary<int, byte[]> Images { get; } = new Dictionary<int, byte[]>();

        [CallIdentifier]
        public string EbayItemKey { get; set; }
    
        // Methods
        public void AddImage(byte[] bytes)
        {
            int numberOfImages = CountImages();
            // The count is checked as it would be after adding, so with 50 images already held, 51
            // > 50 throws.
            if (numberOfImages + 1 > MaxImages)
            {
                throw new Exception(string.Format("too much images ({0}/{1})", numberOfImages + 1, MaxImages));
            }

            // The new key is one above the highest key, not the count, so gaps are kept: keys {1,
            // 4} give 5, and an empty set gives 1.
            int ix = 1;
            if (numberOfImages > 0)
            {
                ix += Images.Keys.Max();
            }
            Images.Add(ix, bytes);
        }

        public void SetImage(int index, byte[] bytes)
        {
            if (index < 1)
            {
                throw new Exception("image out of index => smaller than 1");
            }
            int numberOfImages = CountImages();
            bool exists = Images.ContainsKey(index);

            // Replacing an existing slot never changes the count, so only a new slot is checked
            // against the cap.
            if (!exists && numberOfImages + 1 > MaxImages)
            {
                throw new Exception(string.Format("too much images ({0}/{1})", numberOfImages + 1, MaxImages));
            }

            if (exists)
            {
                Images[index] = bytes;
            }
            else
            {
                Images.Add(index, bytes);
            }

        }

        public void SetEbayItem(EbayItemKey ebayItemKey)
        {
            EbayItemKey = ebayItemKey.kItem.ToString();
        }
    


        public bool OnResult(ResultModel<UploadPicturesModel> result)
        {
            Images.Clear();
            return result.Status == System.Net.HttpStatusCode.Created;
        }

        public int CountImages() => Images.Count;
    }
}
