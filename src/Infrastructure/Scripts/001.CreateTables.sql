CREATE TABLE "RoleTypes" (
    "Id" uuid PRIMARY KEY,
    "Role" text
);

CREATE TABLE "CompetenceTypes" (
    "Id" uuid PRIMARY KEY,
    "Competence" text
);

CREATE TABLE "Calloffs" (
    "Id" uuid PRIMARY KEY,
    "Created" timestamptz NOT NULL,
    "LimeCompanyId" integer NOT NULL,
    "LimeCompanyName" text,
    "LimeAgreementId" integer NOT NULL,
    "Reference" varchar(256),
    "Status" smallint NOT NULL,
    "StartDate" timestamptz,
    "EndDate" timestamptz,
    "Location" text,
    "WorkType" smallint,
    "MaxPrice" numeric,
    "Notes" text,
    "Penalty" text,
    "Restrictions" text,
    "LinkToCallOff" text,
    "SingleCvSubmit" boolean NOT NULL,
    "Deadline" timestamptz,
    "OccupancyRate" integer,
    "NumberOfConsultants" integer
);

CREATE INDEX "IX_Calloffs_LimeCompanyId" ON "Calloffs" ("LimeCompanyId");

CREATE TABLE "CalloffFileContributions" (
    "Id" uuid PRIMARY KEY,
    "CalloffId" uuid NOT NULL REFERENCES "Calloffs" ON DELETE CASCADE,
    "Created" timestamptz NOT NULL,
    "AuthorEmail" text NOT NULL,
    "AuthorName" text NOT NULL,
    "Notes" text,
    "Type" smallint NOT NULL
);

CREATE TABLE "Attachments" (
    "Id" uuid PRIMARY KEY,
    "ContributionId" uuid NOT NULL REFERENCES "CalloffFileContributions" ON DELETE CASCADE,
    "Created" timestamptz NOT NULL,
    "ETag" text NOT NULL,
    "FileName" text,
    "Type" smallint NOT NULL,
    "Selected" boolean NOT NULL
);

CREATE TABLE "ConsultantRequirements" (
    "Id" uuid PRIMARY KEY,
    "CalloffId" uuid REFERENCES "Calloffs" ON DELETE CASCADE,
    "CompetenceId" uuid REFERENCES "CompetenceTypes" ON DELETE SET NULL,
    "RoleId" uuid REFERENCES "RoleTypes" ON DELETE SET NULL,
    "Text" text,
    "Experience" integer,
    "Mandatory" boolean NOT NULL
);
