-- The portal database on PostgreSQL: the tables of the PORTAL_Entities model
-- (Rentetia.Portal.Core/Model), the membership table of the sign-in stand-in, the
-- SearchNewsFeed function and the rows the code reads by fixed key.
-- Names are unquoted, so PostgreSQL folds them to lower case, as the given SQL expects.

CREATE TABLE aspnet_Applications (ApplicationId uuid PRIMARY KEY, ApplicationName text NOT NULL,
    LoweredApplicationName text NOT NULL, Description text);
CREATE TABLE aspnet_Users (UserId uuid PRIMARY KEY, ApplicationId uuid NOT NULL REFERENCES aspnet_Applications,
    UserName text NOT NULL, LoweredUserName text NOT NULL, IsAnonymous boolean NOT NULL DEFAULT false,
    LastActivityDate timestamp NOT NULL, UNIQUE (ApplicationId, LoweredUserName));
CREATE TABLE aspnet_Membership (UserId uuid PRIMARY KEY REFERENCES aspnet_Users ON DELETE CASCADE,
    Email text, LoweredEmail text, Password text NOT NULL, IsApproved boolean NOT NULL,
    IsLockedOut boolean NOT NULL DEFAULT false, CreateDate timestamp NOT NULL, LastLoginDate timestamp NOT NULL,
    LastPasswordChangedDate timestamp NOT NULL, LastLockoutDate timestamp NOT NULL,
    FailedPasswordAttemptCount integer NOT NULL DEFAULT 0, Comment text);
CREATE TABLE aspnet_Roles (RoleId uuid PRIMARY KEY, ApplicationId uuid NOT NULL REFERENCES aspnet_Applications,
    RoleName text NOT NULL, LoweredRoleName text NOT NULL, Description text);
CREATE TABLE aspnet_UsersInRoles (UserId uuid REFERENCES aspnet_Users ON DELETE CASCADE,
    RoleId uuid REFERENCES aspnet_Roles ON DELETE CASCADE, PRIMARY KEY (UserId, RoleId));
CREATE TABLE aspnet_UserPersonalInfo (UserId uuid PRIMARY KEY REFERENCES aspnet_Users ON DELETE CASCADE,
    Firstname text, Lastname text, Nickname text, DateOfBirth timestamp, Sex text, Mobile text, Phone text,
    Country text, State text, Postcode integer, Comment text, Avatar bytea,
    DateCreated timestamp NOT NULL, DateUpdated timestamp NOT NULL);
CREATE TABLE aspnet_UserEmailPreference (UserId uuid PRIMARY KEY REFERENCES aspnet_Users ON DELETE CASCADE,
    AcceptCommunityEmail boolean NOT NULL, AcceptAdvertisingEmail boolean NOT NULL,
    DateCreated timestamp NOT NULL, DateUpdated timestamp NOT NULL);
CREATE TABLE aspnet_Paths (PathId uuid PRIMARY KEY, ApplicationId uuid NOT NULL REFERENCES aspnet_Applications,
    Path text NOT NULL, LoweredPath text NOT NULL);
CREATE TABLE aspnet_PersonalizationAllUsers (PathId uuid PRIMARY KEY REFERENCES aspnet_Paths ON DELETE CASCADE,
    PageSettings bytea NOT NULL, LastUpdatedDate timestamp NOT NULL);
CREATE TABLE aspnet_PersonalizationPerUser (Id uuid PRIMARY KEY, PathId uuid REFERENCES aspnet_Paths,
    UserId uuid REFERENCES aspnet_Users ON DELETE CASCADE, PageSettings bytea NOT NULL, LastUpdatedDate timestamp NOT NULL);
CREATE TABLE aspnet_Country (ID text PRIMARY KEY, Name text NOT NULL);
CREATE TABLE aspnet_State (ID text PRIMARY KEY, CountryID text NOT NULL REFERENCES aspnet_Country, Name text NOT NULL);

CREATE TABLE FinanceAccount (ID uuid PRIMARY KEY, AccountName text NOT NULL, Notes text);
CREATE TABLE FinanceCategory (ID uuid PRIMARY KEY, Name text NOT NULL);
CREATE TABLE FinanceTransaction (ID uuid PRIMARY KEY, AccountID uuid NOT NULL REFERENCES FinanceAccount,
    CategoryID uuid REFERENCES FinanceCategory, Date timestamp NOT NULL, Amount numeric(19,4) NOT NULL,
    Description text, Notes text, Reconciled boolean NOT NULL, Suspect boolean NOT NULL, UserCreated text,
    UserUpdated text, DateCreated timestamp NOT NULL, DateUpdated timestamp);

CREATE TABLE NewsSource (Id integer PRIMARY KEY, Name text NOT NULL);
CREATE TABLE NewsSection (Id integer PRIMARY KEY, Name text NOT NULL, "order" integer NOT NULL);
CREATE TABLE NewsSourceSection (SourceId integer REFERENCES NewsSource ON DELETE CASCADE,
    SectionId integer REFERENCES NewsSection ON DELETE CASCADE, RSSUri text NOT NULL, PRIMARY KEY (SourceId, SectionId));
CREATE TABLE NewsFeed (Id serial PRIMARY KEY, SourceId integer NOT NULL REFERENCES NewsSource ON DELETE CASCADE,
    Guid text NOT NULL, Caption text, FullText text, Uri text, Weighting integer NOT NULL DEFAULT 0,
    HitCount integer NOT NULL DEFAULT 0, DoNotDelete integer NOT NULL DEFAULT 0, UserCreated text,
    UserUpdated text, DateCreated timestamp, DateUpdated timestamp);
CREATE TABLE NewsFeedSection (NewsId integer REFERENCES NewsFeed ON DELETE CASCADE,
    SectionId integer REFERENCES NewsSection ON DELETE CASCADE, PRIMARY KEY (NewsId, SectionId));

CREATE TABLE system_EmailStatus (ID text PRIMARY KEY, Name text NOT NULL);
CREATE TABLE system_EmailTemplate (ID text PRIMARY KEY, Subject text, Body text NOT NULL);
CREATE TABLE system_Email (ID serial PRIMARY KEY, ApplicationID text NOT NULL, StatusID text REFERENCES system_EmailStatus,
    "from" text NOT NULL, "to" text, CC text, BCC text, Subject text, Body text, IsHtml boolean NOT NULL,
    ErrorMessage text, AttemptNo integer NOT NULL DEFAULT 0, DateCreated timestamp NOT NULL, DateUpdated timestamp NOT NULL);
CREATE TABLE system_LogCategory (ID text PRIMARY KEY, Name text NOT NULL);
CREATE TABLE system_LogSeverity (ID integer PRIMARY KEY, Name text NOT NULL);
CREATE TABLE system_Log (ID serial PRIMARY KEY, ApplicationID text NOT NULL, CategoryID text REFERENCES system_LogCategory,
    SeverityID integer REFERENCES system_LogSeverity, Message text, StackTrace text, DateCreated timestamp NOT NULL);
CREATE TABLE system_Configuration (ID serial PRIMARY KEY, ApplicationID text NOT NULL, "group" text,
    Name text NOT NULL, Value text, UNIQUE (ApplicationID, Name));

CREATE TABLE ui_Layout (ID integer PRIMARY KEY, Name text NOT NULL);
CREATE TABLE ui_Widget (ID uuid PRIMARY KEY, Name text NOT NULL, Url text, Description text,
    VersionNo integer NOT NULL, Author text, IsDefault boolean NOT NULL, Body text, DefaultState text, Icon text,
    OrderNo integer NOT NULL, UserCreated text, UserUpdated text, DateCreated timestamp NOT NULL,
    DateUpdated timestamp, Timestamp bytea);
-- LayoutType names a ui_Layout row; pages created without a layout carry 0.
CREATE TABLE ui_Page (ID uuid PRIMARY KEY, Title text NOT NULL, UserId uuid NOT NULL, LayoutType integer NOT NULL,
    VersionNo integer NOT NULL, UserCreated text, UserUpdated text, DateCreated timestamp NOT NULL,
    DateUpdated timestamp, Timestamp bytea);
CREATE TABLE ui_WidgetInstance (Id uuid PRIMARY KEY, WidgetId uuid NOT NULL REFERENCES ui_Widget ON DELETE CASCADE,
    PageId uuid NOT NULL REFERENCES ui_Page ON DELETE CASCADE, ColumnNo integer NOT NULL, OrderNo integer NOT NULL,
    Expanded boolean NOT NULL, Title text, State text, VersionNo integer NOT NULL, UserCreated text,
    UserUpdated text, DateCreated timestamp NOT NULL, DateUpdated timestamp);

-- The feeds of a source and of a section, each when given, between the dates whose caption or text
-- is LIKE search.
CREATE FUNCTION NewsFeedMatches(sectionId integer, sourceId integer, search text, startDate timestamp, endDate timestamp)
RETURNS SETOF NewsFeed LANGUAGE sql STABLE AS $$
    SELECT f.* FROM NewsFeed f
    WHERE ($2 IS NULL OR f.SourceId = $2)
      AND ($1 IS NULL OR EXISTS (SELECT 1 FROM NewsFeedSection s WHERE s.NewsId = f.Id AND s.SectionId = $1))
      AND (coalesce(f.Caption, '') ILIKE coalesce($3, '%') OR coalesce(f.FullText, '') ILIKE coalesce($3, '%'))
      AND ($4 IS NULL OR f.DateUpdated >= $4) AND ($5 IS NULL OR f.DateUpdated <= $5)
$$;

-- One page of those feeds, sortBy 0 = weight, 1 = date updated. Its output parameter comes first,
-- as a row of its own whose "totalRecords" counts all matches; the page's rows follow.
CREATE FUNCTION SearchNewsFeed(sectionId integer, sourceId integer, pageSize integer, search text,
    currentPage integer, startDate timestamp, endDate timestamp, sortBy integer)
RETURNS TABLE ("Id" integer, "Guid" text, "Caption" text, "FullText" text, "Uri" text, "Weighting" integer,
    "UserCreated" text, "UserUpdated" text, "DateCreated" timestamp, "DateUpdated" timestamp, "totalRecords" integer)
LANGUAGE plpgsql STABLE AS $$
BEGIN
    RETURN QUERY SELECT NULL::integer, NULL::text, NULL::text, NULL::text, NULL::text, NULL::integer, NULL::text,
        NULL::text, NULL::timestamp, NULL::timestamp, CAST(count(*) AS integer) FROM NewsFeedMatches($1, $2, $4, $6, $7);
    RETURN QUERY SELECT m.Id, m.Guid, m.Caption, m.FullText, m.Uri, m.Weighting, m.UserCreated, m.UserUpdated,
        m.DateCreated, m.DateUpdated, NULL::integer FROM NewsFeedMatches($1, $2, $4, $6, $7) m
    ORDER BY CASE WHEN $8 = 1 THEN 0 ELSE m.Weighting END DESC, m.DateUpdated DESC, m.Id
    LIMIT $3 OFFSET (greatest(coalesce($5, 1), 1) - 1) * $3;
END
$$;

-- Rows read by fixed key. The application id is the ApplicationID setting of every config file.
INSERT INTO aspnet_Applications VALUES ('3f2b8c1e-6d4a-4e7b-9a15-2c8d7e6f5a40', 'Rentetia Portal', 'rentetia portal', NULL);
INSERT INTO aspnet_Roles VALUES ('0e5c4b3a-2d1f-4a6b-8c7d-9e0f1a2b3c4d', '3f2b8c1e-6d4a-4e7b-9a15-2c8d7e6f5a40',
    'administrator', 'administrator', 'Administers the portal');
INSERT INTO system_EmailStatus VALUES ('Fail', 'Failed'), ('FailedCanRetry', 'Failed, to be retried'),
    ('Pending', 'Pending'), ('RetryFailed', 'Retry failed'), ('Sent', 'Sent');
INSERT INTO system_LogSeverity VALUES (1, 'VERBOSE'), (2, 'INFORMATION'), (3, 'ERROR');
INSERT INTO system_Configuration (ApplicationID, "group", Name, Value)
SELECT '3f2b8c1e-6d4a-4e7b-9a15-2c8d7e6f5a40', g, n, v FROM (VALUES
    ('Application', 'ApplicationName', 'Rentetia Portal'),
    ('Application', 'ApplicationUrl', 'http://127.0.0.1:8088'),
    ('Application', 'NoReplyEmail', 'noreply@rentetia.example'),
    ('Application', 'LogThrottle', '1'),
    ('Smtp', 'SmtpServer', '127.0.0.1'),
    ('Smtp', 'SmtpPort', '8025'),
    ('Smtp', 'SmtpUser', ''),
    ('Smtp', 'SmtpPassword', ''),
    ('Smtp', 'SmtpUseSSL', 'false')) AS c(g, n, v);
INSERT INTO system_EmailTemplate VALUES ('WelcomeEmail', 'Account Confirmation',
    'Dear {1} {2},{0}{0}Welcome to {7}. Your user name is {3} and your password is {4}.{0}'
    'Your user id is {5} and your activation code is {6}.{0}{0}With regards,{0}The {8} team');
INSERT INTO ui_Layout VALUES (0, 'Default'), (1, 'One column'), (2, 'Two columns'), (3, 'Three columns');
INSERT INTO aspnet_Country VALUES ('AU', 'Australia'), ('NZ', 'New Zealand');
INSERT INTO aspnet_State VALUES ('ACT', 'AU', 'Australian Capital Territory'), ('NSW', 'AU', 'New South Wales'),
    ('VIC', 'AU', 'Victoria');
