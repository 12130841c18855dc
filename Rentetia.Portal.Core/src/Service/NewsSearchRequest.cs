/*
 * Carries news search criteria as a data contract whose wire names match the field names. sortBy,
 * section and newsSources are marked required, while the dates and searchValue may be omitted;
 * searchValue starts as an empty string rather than null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rentetia.Portal.Core.Service
{
    [DataContract(Name = "NewsSearchRequest", Namespace = "http://www.rentetia.com.au/")]
    [Serializable()]
    public class NewsSearchRequest
    {
        [DataMember(IsRequired = false, Name = "startDate")]
        public string startDate;

        [DataMember(IsRequired = false, Name = "endDate")]
        public string endDate;

        [DataMember(IsRequired = true, Name = "sortBy")]
        public NewsSortBy sortBy;

        [DataMember(IsRequired = true, Name = "section")]
        public int section;

        [DataMember(IsRequired = true, Name = "newsSources")]
        public List<int> newsSources;

        [DataMember(IsRequired = false, Name = "searchValue")]
        public string searchValue = string.Empty;
    }
}
