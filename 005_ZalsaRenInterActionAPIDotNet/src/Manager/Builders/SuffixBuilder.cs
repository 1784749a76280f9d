/*
 * Converts suffixes between the transport and domain forms. The id and language id are parsed only
 * when non-empty, and the Created info is built with a null user id because only the timestamp is
 * used.
 */
using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
	internal class SuffixBuilder : Builder, ISuffixBuilder
	{
		public Suffix BuildDomainObject(SuffixData suffixData)
		{
			Suffix suffix = new Suffix();

			if (!String.IsNullOrEmpty(suffixData.Id)) {
				suffix.Id = DomainId.Parse(suffixData.Id);
			}

			suffix.MarkLoading();

			suffix.DisplayValue = suffixData.DisplayValue;
			if (!String.IsNullOrEmpty(suffixData.LanguageId)) {
				suffix.LanguageId = DomainId.Parse(suffixData.LanguageId);
			}

			// A missing DisplayOrder becomes 0.
			suffix.DisplayOrder = suffixData.DisplayOrder.GetValueOrDefault();
			suffix.Created = BuildModificationInfo(null, suffixData.CreateDateTime);
			suffix.LastModified = BuildModificationInfo(suffixData.LastEditId, suffixData.LastEditDateTime);

			suffix.MarkLoaded();

			return suffix;
		}

		/// <summary>
		/// Only the id, display value, language id and display order are written back. The
		/// timestamps are not sent.
		/// </summary>
		public SuffixData BuildTransportObject(Suffix source)
		{
			SuffixData suffixData = new SuffixData();

			if (source.Id != null) {
				suffixData.Id = source.Id.ToString();
			}

			suffixData.DisplayValue = source.DisplayValue;
			if (source.LanguageId != null) {
				suffixData.LanguageId = source.LanguageId.ToString();
			}

			suffixData.DisplayOrder = source.DisplayOrder;

			return suffixData;
		}
	}
}
