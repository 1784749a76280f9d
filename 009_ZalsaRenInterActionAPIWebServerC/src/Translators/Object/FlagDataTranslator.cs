/*
 * Maps a contact's flag state within a folder between FlagData and FlagModel. Outbound, only the
 * contact id, folder id and the boolean IsFlagged are sent. Inbound, TranslateToModel resolves the
 * update action and the flag indicator, and TranslateToModelList applies it to each element in
 * turn.
 */
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    /// Translates instances of <see cref="FlagModel"/> to/from <see cref="FlagData"/>.
    /// </summary>
    public class FlagDataTranslator : AbstractDataTranslator, IModelToDataTranslator<FlagModel, FlagData>
    {
        #region Transport methods

        /// <inheritdoc />
        public FlagData TranslateToTransport(FlagModel model)
        {
            // ContactId and FolderId are stringified without a null check, and neither
            // FlagIndicator nor UpdateAction is sent.
            return new FlagData
            {
                ContactId = model.ContactId.ToString(),
                FolderId = model.FolderId.ToString(),
                IsFlagged = model.IsFlagged
            };
        }

        /// <inheritdoc/>
        public List<FlagModel> TranslateToModelList(List<FlagData> dataList)
        {
            // The output keeps the input's order and length, so an empty input list yields an
            // empty result list.
            List<FlagModel> models = new List<FlagModel>();
            foreach (FlagData data in dataList)
            {
                models.Add(TranslateToModel(data));
            }
            return models;
        }

        /// <inheritdoc/>
        public FlagModel TranslateToModel(FlagData data)
        {
            FlagModel flag = new FlagModel();

            // An empty UpdateAction becomes UpdateActionIndicator.None instead of staying at the
            // model default.
            if (string.IsNullOrEmpty(data.UpdateAction))
                flag.UpdateAction = UpdateActionIndicator.None;
            else
                flag.UpdateAction = ExtensibleEnum<UpdateActionIndicator>.Parse(data.UpdateAction);

            if (!string.IsNullOrEmpty(data.ContactId))
                flag.ContactId = DomainId.Parse(data.ContactId);

            if (!string.IsNullOrEmpty(data.FolderId))
                flag.FolderId = DomainId.Parse(data.FolderId);

            // An explicit FlagIndicator string wins. Otherwise the boolean decides: an empty
            // FlagIndicator with IsFlagged true gives FlagIndicator.On, and with IsFlagged false
            // gives FlagIndicator.Off.
            if (!string.IsNullOrEmpty(data.FlagIndicator))
                flag.FlagIndicator = ExtensibleEnum<FlagIndicator>.Parse(data.FlagIndicator);
            else flag.FlagIndicator = data.IsFlagged ? FlagIndicator.On : FlagIndicator.Off;

            return flag;
        }
        #endregion
    }
}
