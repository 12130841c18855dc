/*
 * Carries the criteria of a news search as a data contract: optional date bounds held as text,
 * optional search text defaulting to empty, and a required sort order, section number and list of
 * news source ids.
 */
namespace Rentetia.Portal.Core.DTO
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Web;
    using System.Web.Security;
    using Rentetia.Portal.Core;


    #region NewsSearchRequest

    [Serializable]
    [DataContract(Namespace = @"http://www.news-service.example/", Name = @"NewsSearchRequest")]
    public class NewsSearchRequest
    {
        #region Fields

        [DataMember(IsRequired = false, Name = "startDate")]
        public string startDate;

        [DataMember(IsRequired = false, Name = "endDate")]
        public string endDate;

        /// <summary>
        /// Left unset, this is weight, because weight is the member with value 0.
        /// </summary>
        [DataMember(IsRequired = true, Name = "sortBy")]
        public NewsSortBy sortBy;
        
        [DataMember(IsRequired = true, Name = "section")]
        public int section;

        [DataMember(IsRequired = true, Name = "newsSources")]
        public List<int> newsSources;

        [DataMember(IsRequired = false, Name = "searchValue")]
        public string searchValue = string.Empty;
        #endregion

    }
    #endregion
}
