/*
 * Sets up the web API: controllers with header-based authentication and role authorization, the EF
 * Core context on PostgreSQL, the startup script runner, repositories, services, blob storage and
 * typed HTTP clients for the CRM. It then runs the pipeline.
 */
using Application.Interfaces;
using Application.Interfaces.BlobStorage;
using Application.Interfaces.CallOff;
using Application.Interfaces.Communication;
using Application.Interfaces.Company;
using Application.Interfaces.Lime;
using Application.Mappings;
using Application.Services;
using Application.Services.Lime;
using Azure.Storage.Blobs;
using Infrastructure.BlobStorage;
using Infrastructure.DBVersionManager;
using Infrastructure.Persistence;
using Infrastructure.Repositories;
using Microsoft.AspNetCore.Authentication;
using Microsoft.EntityFrameworkCore;
using Stubs.Authentication;

var builder = WebApplication.CreateBuilder(args);
var configuration = builder.Configuration;
var services = builder.Services;

// Empty strings are valid in the DTOs (e.g. a contribution's AuthorEmail), so non-nullable strings
// are not implicitly required.
services.AddControllers(options => options.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true);
services.AddHttpContextAccessor();
services.AddAutoMapper(typeof(MappingProfile));
// Requests are authenticated by the HeaderAuthenticationHandler scheme, which is also the default
// scheme.
services.AddAuthentication(HeaderAuthenticationHandler.SchemeName)
    .AddScheme<AuthenticationSchemeOptions, HeaderAuthenticationHandler>(HeaderAuthenticationHandler.SchemeName, null);
services.AddAuthorization();

// DBVersionManager reads the same CallOff connection string for its scripts.
services.AddDbContext<CallOffDbContext>(options => options.UseNpgsql(configuration.GetConnectionString("CallOff")));
// The script runner starts before the server takes requests, so a failing script stops the program
// from starting.
services.AddHostedService<DBVersionManager>();
services.AddScoped<ICallOffRepository, CallOffRepository>();
services.AddScoped<IConsultantRequirementRepository, ConsultantRequirementRepository>();
services.AddScoped<IRoleTypeRepository, RoleTypeRepository>();
services.AddScoped<ICompetenceTypeRepository, CompetenceTypeRepository>();
services.AddScoped<ICompanyRepository, CompanyRepository>();
// One BlobServiceClient serves the whole program, and the singleton StorageRepository depends only
// on singletons, so its container check runs once.
services.AddSingleton(new BlobServiceClient(configuration.GetConnectionString("BlobStorage")));
services.AddSingleton<IStorageRepository, StorageRepository>();

services.AddScoped<ICallOffService, CallOffService>();
services.AddScoped<IConsultantRequirementService, ConsultantRequirementService>();
services.AddScoped<IRoleTypeService, RoleTypeService>();
services.AddScoped<ICompetenceTypeService, CompetenceTypeService>();
services.AddScoped<ICompanyService, CompanyService>();
services.AddScoped<IAgreementService, AgreementService>();
services.AddScoped<IStorageService, StorageService>();
services.AddScoped<IEmailService, EmailService>();

// The CRM's objects live under one address and its query endpoint under another.
void Lime(HttpClient client, string address)
{
    // The ! only silences the compiler; a missing address makes the Uri constructor throw when a
    // client is created.
    client.BaseAddress = new Uri(configuration[address]!);
    // Every CRM request carries the configured API key header.
    client.DefaultRequestHeaders.Add("x-api-key", configuration["Lime:ApiKey"]);
}
services.AddHttpClient<ILimeCompanyService, LimeCompanyService>(client => Lime(client, "Lime:ObjectAddress"));
services.AddHttpClient<ILimeAgreementService, LimeAgreementService>(client => Lime(client, "Lime:ObjectAddress"));
services.AddHttpClient<ILimeBusinessService, LimeBusinessService>(client => Lime(client, "Lime:ObjectAddress"));
// Only the query service uses the query address.
services.AddHttpClient<ILimeQueryService, LimeQueryService>(client => Lime(client, "Lime:QueryAddress"));

var app = builder.Build();
// Authentication must run before authorization so that the roles in Authorize can be checked
// against the signed-in user.
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
app.Run();
