/*
 * Defines the AutoMapper conversions between API DTOs, domain entities and the Lime response
 * models. Enum-typed DTO fields are stored as short on entities and cast back when reading. A
 * calloff's single FileContributions list is split into attachment and CV lists on the way out and
 * merged back on the way in. Maps built with ConvertUsing construct the target by hand, so
 * AutoMapper's name matching plays no part in them. Lime agreements pass through a private helper
 * that replaces unparseable dates with fallback values and flags the comment.
 */
using Application.Constants;
using Application.Models;
using Application.Models.AgreementDto;
using Application.Models.CallOffDto;
using Application.Models.CompanyDTO;
using Application.Models.LimeModells;
using Application.Models.LimeModells.Query;
using AutoMapper;
using Domain.Entities;
using Domain.Entities.Shared;

namespace Application.Mappings;

public class MappingProfile : Profile
{
    public MappingProfile()
    {
        // Id and Created are ignored, so a create payload cannot set them and the entity keeps its
        // own values. A null WorkType stays null instead of being cast.
        CreateMap<CalloffCreateDto, Calloff>()
            .ForMember(target => target.Id, opt => opt.Ignore())
            .ForMember(target => target.Created, opt => opt.Ignore())
            .ForMember(target => target.Status, opt => opt.MapFrom(src => (short)src.Status))
            .ForMember(target => target.WorkType,
                opt => opt.MapFrom(src => src.WorkType.HasValue ? (short)src.WorkType.Value : (short?)null))
            .ForMember(target => target.FileContributions,
                opt => opt.MapFrom(src => src.AttachmentContributions));

        // Attachment and CV contributions are concatenated, attachments first, into the entity's
        // one FileContributions list. This mirrors the split done in the reverse map below.
        CreateMap<CalloffDto, Calloff>()
            .ForMember(target => target.Status, opt => opt.MapFrom(src => (short)src.Status))
            .ForMember(target => target.WorkType,
                opt => opt.MapFrom(src => src.WorkType.HasValue ? (short)src.WorkType.Value : (short?)null))
            .ForMember(target => target.FileContributions,
                opt => opt.MapFrom(src => src.AttachmentContributions.Concat(src.CvContributions).ToList()));

        // Each contribution is sorted by the Type of its first file only. A CV-first contribution
        // goes to CvContributions even if later files differ. A contribution with no files lands
        // in neither list. A Deadline at 14:30 yields DeadlineDate at midnight of that day and
        // DeadlineTime 14:30.
        CreateMap<Calloff, CalloffDto>()
            .ForMember(target => target.Status, opt => opt.MapFrom(src => (CalloffStatus)src.Status))
            .ForMember(target => target.WorkType,
                opt => opt.MapFrom(src => src.WorkType.HasValue ? (WorkType)src.WorkType.Value : (WorkType?)null))
            .ForMember(target => target.AttachmentContributions,
                opt => opt.MapFrom(src =>
                    src.FileContributions.Where(c => c.Files.Count > 0 && c.Files.First().Type != (short)AttachmentType.CV)
                        .ToList()))
            .ForMember(target => target.CvContributions,
                opt => opt.MapFrom(src =>
                    src.FileContributions.Where(c => c.Files.Count > 0 && c.Files.First().Type == (short)AttachmentType.CV)
                        .ToList()))
            .ForMember(target => target.HasPenalty, opt => opt.MapFrom(src => !string.IsNullOrWhiteSpace(src.Penalty)))
            .ForMember(target => target.IsPublish, opt => opt.Ignore())
            .ForMember(target => target.DeadlineDate,
                opt => opt.MapFrom(src => src.Deadline.HasValue ? src.Deadline.Value.Date : (DateTime?)null))
            .ForMember(target => target.DeadlineTime,
                opt => opt.MapFrom(src =>
                    src.Deadline.HasValue ? TimeOnly.FromDateTime(src.Deadline.Value) : (TimeOnly?)null))
            .ForMember(target => target.LimeAgreementDescription, opt => opt.Ignore());

        CreateMap<CompetenceType, CompetenceTypeDto>();
        CreateMap<CompetenceTypeDto, CompetenceType>();
        // The list map is written by hand and copies only Id and Competence into each item.
        CreateMap<List<CompetenceType>, List<CompetenceTypeDto>>().ConvertUsing(src =>
            src.Select(competenceType => new CompetenceTypeDto
            {
                Id = competenceType.Id,
                Competence = competenceType.Competence
            }).ToList());

        CreateMap<ConsultantRequirementDto, ConsultantRequirement>();
        CreateMap<ConsultantRequirement, ConsultantRequirementDto>();

        // The Lime model's lower-case property names do not match the DTO's, for example Enddate
        // to EndDate and Sigmacorporation to SigmaCompany. Each pair is therefore assigned
        // explicitly.
        CreateMap<AgreementResponseModell, AgreementDTO>()
            .ConvertUsing(src => new AgreementDTO
            {
                Id = src.Id,
                AgreementOriginal = src.Agreementoriginal,
                Access = src.Access,
                Active = src.Active,
                AssessedValue = src.Assessedvalue,
                Company = src.Company,
                CoworkerCreatedBy = src.Coworkercreatedby,
                EndDate = src.Enddate,
                ServiceArea = src.Servicearea,
                SigmaCompany = src.Sigmacorporation,
                StartDate = src.Startdate
            });

        // Only the Lime id, name and status are carried over. All other CompanyDto members keep
        // their defaults.
        CreateMap<CompanyResponseModell, CompanyDto>()
            .ConvertUsing(src => new CompanyDto
            {
                LimeId = src._id,
                CompanyName = src.name,
                Status = src.companystatus
            });

        CreateMap<List<LimeCompanyObject>, List<SelectCompanyOptionDto>>()
            .ConvertUsing(src => src
                .Select(company => new SelectCompanyOptionDto
                {
                    CompanyId = company.Id,
                    CompanyName = company.Name
                })
                .ToList());

        // Each agreement goes through ConvertToSelectAgreementOptionDto, so its date fallbacks
        // apply to every item.
        CreateMap<List<LimeAgreementObject>, List<SelectAgreementOptionDto>>()
            .ConvertUsing(src => src
                .Select(agreement => ConvertToSelectAgreementOptionDto(agreement))
                .ToList());

        CreateMap<RoleType, RoleTypeDto>();
        CreateMap<RoleTypeDto, RoleType>();
        // As with competence types, only Id and Role are copied per item.
        CreateMap<List<RoleType>, List<RoleTypeDto>>().ConvertUsing(src =>
            src.Select(roleType => new RoleTypeDto
            {
                Id = roleType.Id,
                Role = roleType.Role
            }).ToList());

        // The enum Type is narrowed to short for storage, while Id and Created are left for the
        // entity to supply.
        CreateMap<CalloffFileContributionDto, CalloffFileContribution>()
            .ForMember(target => target.Id, opt => opt.Ignore())
            .ForMember(target => target.Created, opt => opt.Ignore())
            .ForMember(target => target.Type, opt => opt.MapFrom(src => (short)src.Type));

        CreateMap<CalloffFileContribution, CalloffFileContributionDto>()
            .ForMember(target => target.Type, opt => opt.MapFrom(src => (AttachmentType)src.Type));

        CreateMap<CalloffAttachmentDto, Attachment>()
            .ForMember(target => target.Created, opt => opt.Ignore())
            .ForMember(target => target.Type, opt => opt.MapFrom(src => (short)src.Type));

        // ContentType is never filled by this map and must be set elsewhere if needed.
        CreateMap<Attachment, CalloffAttachmentDto>()
            .ForMember(target => target.ContentType, opt => opt.Ignore())
            .ForMember(target => target.Type, opt => opt.MapFrom(src => (AttachmentType)src.Type));

        // Only a status whose integer value is 0 becomes Success; any other value, such as 1 or
        // -1, becomes Failure.
        CreateMap<SaveStatus, SaveResultDto>()
            .ForMember(target => target.Status,
                opt => opt.MapFrom(src =>
                    (int)src.Status == 0 ? SaveStatusDto.Success : SaveStatusDto.Failure));
    }

    /// <summary>
    /// The two dates are parsed independently with DateTime.TryParse, which uses the current
    /// culture.
    /// </summary>
    private static SelectAgreementOptionDto ConvertToSelectAgreementOptionDto(LimeAgreementObject agreement)
    {
        var startParsed = DateTime.TryParse(agreement.StartDate, out DateTime startDate);
        var endParsed = DateTime.TryParse(agreement.EndDate, out DateTime endDate);

        // A failed start becomes DateTime.MinValue and a failed end becomes DateTime.MaxValue,
        // which widens the range instead of dropping the agreement.
        if (!startParsed) startDate = DateTime.MinValue;
        if (!endParsed) endDate = DateTime.MaxValue;
        // If either parse failed, the comment is prefixed with a warning naming the agreement id.
        // For example, a bad end date on agreement 7 yields "WARNING! Parsing failure of agreement
        // #7." followed by a blank line and the original comment.
        var comment = startParsed & endParsed
            ? agreement.Comment
            : $"WARNING! Parsing failure of agreement #{agreement.Id}.\n\n{agreement.Comment}";

        return new SelectAgreementOptionDto
        {
            Id = agreement.Id,
            Type = agreement.Type,
            ServiceArea = agreement.ServiceArea,
            StartDate = startDate,
            EndDate = endDate,
            Comment = comment,
            Person = agreement.Person is { Id: not null }
                ? new PersonDTO
                {
                    Id = agreement.Person.Id.Value,
                    Name = agreement.Person.Name,
                    Email = agreement.Person.Email
                }
                : null,
            Coworker = agreement.Coworker is { Id: not null }
                ? new PersonDTO
                {
                    Id = agreement.Coworker.Id.Value,
                    Name = agreement.Coworker.Name,
                    Email = agreement.Coworker.Email
                }
                : null
        };
    }
}
