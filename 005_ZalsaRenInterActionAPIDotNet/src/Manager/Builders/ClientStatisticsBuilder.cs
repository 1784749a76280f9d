/*
 * Converts client-analysis statistics transport records into ClientAnalysisStatistics domain
 * objects, singly or as a list. BuildDomainObjectList runs BuildDomainObject on each entry, and a
 * null entry becomes an empty statistics object rather than being skipped, so the output has as
 * many items as the input.
 */
using System;
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
	internal class ClientStatisticsBuilder : Builder
	{
		public ClientAnalysisStatistics BuildDomainObject(ClientAnalysisStatisticsData clientAnalysisActivityData)
		{
			// A null record yields a default statistics object instead of failing.
			if (clientAnalysisActivityData == null)
			{
				return new ClientAnalysisStatistics();
			}

			var clientAnalysisActivity = new ClientAnalysisStatistics();
			// ListingId is parsed with no emptiness check, unlike the two optional dates below.
			clientAnalysisActivity.ClientListingId = DomainId.Parse(clientAnalysisActivityData.ListingId);
			clientAnalysisActivity.MonthNumber = clientAnalysisActivityData.Month;
			clientAnalysisActivity.Year = clientAnalysisActivityData.Year;
			clientAnalysisActivity.NumberOfActivities = clientAnalysisActivityData.ActivityCount;
			// Empty or null dates leave the field at its default; otherwise only the DateTime part
			// of the parsed GlobalDate is kept.
			if (!string.IsNullOrEmpty(clientAnalysisActivityData.LastActivityDate))
			{
				clientAnalysisActivity.LastActivityDate = GlobalDate.Parse(clientAnalysisActivityData.LastActivityDate).DateTime;
			}
			if (!string.IsNullOrEmpty(clientAnalysisActivityData.LastRelationshipDate))
			{
				clientAnalysisActivity.LastRelationshipDate = GlobalDate.Parse(clientAnalysisActivityData.LastRelationshipDate).DateTime;
			}
			clientAnalysisActivity.NumberOfRelationships = clientAnalysisActivityData.RelationshipCount;

			return clientAnalysisActivity;
		}

		public IList<ClientAnalysisStatistics> BuildDomainObjectList(IList<ClientAnalysisStatisticsData> clientAnalysisActivityList)
		{
			IList<ClientAnalysisStatistics> clientAnalysisActivitys = new List<ClientAnalysisStatistics>();

			// A null input list returns an empty list.
			if (clientAnalysisActivityList != null)
			{
				foreach (ClientAnalysisStatisticsData clientAnalysisActivityData in clientAnalysisActivityList)
				{
					clientAnalysisActivitys.Add(this.BuildDomainObject(clientAnalysisActivityData));
				}
			}

			return clientAnalysisActivitys;
		}
	}
}
