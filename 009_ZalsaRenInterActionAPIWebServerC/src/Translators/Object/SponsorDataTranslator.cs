/*
 * Converts sponsors between SponsorModel and SponsorData, including a list form that translates
 * each element in order. The update action makes the round trip: it is sent as its string form and
 * parsed back, and an empty value is read as DEFAULT.
 */
using System;
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    public class SponsorDataTranslator : AbstractDataTranslator, IModelToDataTranslator<SponsorModel, SponsorData>
    {
        /// <summary>
        ///     This translates the data from our client/workflow into the Transport object
        /// </summary>
        public SponsorData TranslateToTransport(SponsorModel model)
        {
            // Every id and audit field is sent as its ToString text, with no null checks.
            return new SponsorData
            {
                Id = model.Id.ToString(),
                UserId = model.UserId.ToString(),
                ContactId = model.ContactId.ToString(),
                FolderId = model.FolderId.ToString(),
                IsPrimary = model.IsPrimary,
                LastEditDateTime = model.LastEditDateTime.ToString(),
                LastEditId = model.LastEditId.ToString(),
                CreateDateTime = model.CreateDateTime.ToString(),
                CreateId = model.CreateId.ToString(),
                UpdateAction = model.UpdateAction.ToString()
            };
        }

        /// <summary>
        ///     This translates the data from Transport object into the our client/workflow
        /// </summary>
        public List<SponsorModel> TranslateToModelList(List<SponsorData> dataList)
        {
            List<SponsorModel> modelList = new List<SponsorModel>();

            // dataList must be non-null, since it is enumerated directly; the result keeps the
            // same order.
            foreach (SponsorData contactSponsorData in dataList)
            {
                modelList.Add(TranslateToModel(contactSponsorData));
            }
            return modelList;
        }

        /// <summary>
        ///     This translates the data from Transport object into our client/workflow
        /// </summary>
        public SponsorModel TranslateToModel(SponsorData data)
        {
            SponsorModel model = new SponsorModel();

            // Each id is parsed only when non-empty, so a null or empty one leaves that model id
            // unset. The audit fields sent out by TranslateToTransport are not read back.
            if (!String.IsNullOrEmpty(data.Id))
            {
                model.Id = DomainId.Parse(data.Id);
            }
            if (!String.IsNullOrEmpty(data.UserId))
            {
                model.UserId = DomainId.Parse(data.UserId);
            }
            if (!String.IsNullOrEmpty(data.ContactId))
            {
                model.ContactId = DomainId.Parse(data.ContactId);
            }
            if (!String.IsNullOrEmpty(data.FolderId))
            {
                model.FolderId = DomainId.Parse(data.FolderId);
            }    

            model.IsPrimary = data.IsPrimary;
            // For example, an UpdateAction of "" or null gives DEFAULT, while any other text is
            // parsed by ExtensibleEnum and must name a valid indicator.
            if (string.IsNullOrEmpty(data.UpdateAction))
            {
                model.UpdateAction = UpdateActionIndicator.DEFAULT;
            }
            else
            {
                model.UpdateAction = ExtensibleEnum<UpdateActionIndicator>.Parse(data.UpdateAction);
            }


            return model;
        }
    }
}
