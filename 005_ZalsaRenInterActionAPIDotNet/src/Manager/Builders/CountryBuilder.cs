/*
 * Converts CountryData transport records into Country domain objects, turning each nested
 * StateData into a State with a state builder. The state builder comes from the connection's
 * builder factory when a connection exists, and otherwise is a new StateBuilder.
 */
using ZalsaRen.InterAction.API.Common;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal class CountryBuilder : Builder, IBuilder<CountryData, Country>
    {
        #region IBuilder<CountryData,Country> Members

        public virtual Country BuildDomainObject(CountryData countryData)
        {
            Country country = new Country();

            country.Id = DomainId.Parse(countryData.Id);
            country.MarkLoading();

            country.Name = countryData.Name;
            country.ISOCode = countryData.ISOCode;
            country.AddressFormat = countryData.AddressFormat;
            country.StateNomenclature = countryData.StateNomenclature;
            country.PostalCodeNomenclature = countryData.PostalCodeNomenclature;
            country.Aliases = countryData.Aliases;

            country.HasStates = countryData.HasStates;
            // States are loaded only when HasStates is true and the list is not null; otherwise
            // the country's state list stays as the Country created it.
            if (country.HasStates && countryData.States != null)
            {
// ReSharper disable SuspiciousTypeConversion.Global
                DomainObjectList<State> stateList = (DomainObjectList<State>)country.States;
// ReSharper restore SuspiciousTypeConversion.Global
                foreach (StateData stateData in countryData.States)
                {
                    // Adding through InternalList, after casting States to
                    // DomainObjectList<State>, fills the list directly; CreateStateBuilder is
                    // called once per state.
                    stateList.InternalList.Add(this.CreateStateBuilder().BuildDomainObject(stateData));
                }
            }

            country.IsActive = countryData.IsActive;

            country.MarkLoaded();
            return country;
        }

        public virtual CountryData BuildTransportObject(Country source)
        {
            CountryData countryData = new CountryData();

            return countryData;
        }

        public IStateBuilder CreateStateBuilder()
        {
            // With no connection, a plain StateBuilder is used, so countries can still be built
            // without a builder factory.
            if (this.Connection != null)
                return this.Connection.BuilderFactory.GetStateBuilder();
            else
                return new StateBuilder();
        }
        #endregion
    }
}
