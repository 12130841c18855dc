/*
 * Enumerations shared across the core; the two marked as data contracts travel in service
 * messages.
 */
namespace Rentetia.Portal.Core
{
    using System.Runtime.Serialization;

    public enum EmailStatus
    {
        Fail = 0,
        FailedCanRetry = 1,
        Pending = 2,
        RetryFailed = 3,
        Sent = 4
    }

    [DataContract]
    public enum HeadlinesType
    {
        [EnumMember]
        todaysHeadlines = 0,
        [EnumMember]
        topIn24Hours = 1,
        [EnumMember]
        topInWeek = 2
    }

    /// <summary>
    /// Numbering starts at 1, so default(LogSeverity) is 0 and matches no named member.
    /// </summary>
    public enum LogSeverity
    {
        VERBOSE = 1,
        INFORMATION = 2,
        ERROR = 3
    }

    [DataContract]
    public enum NewsSortBy
    {
        [EnumMember]
        dateUpdated = 1,
        [EnumMember]
        weight = 0
    }

    /// <summary>
    /// default(ResponseCode) is Error.
    /// </summary>
    public enum ResponseCode
    {
        Error = 0,
        Success = 1
    }
}
