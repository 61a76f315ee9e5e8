/*
 * Binds the shared lookup repository to role types and to competence types, each behind its own
 * interface.
 */
using Application.Interfaces;
using Domain.Entities;
using Infrastructure.Persistence;

namespace Infrastructure.Repositories;

public class RoleTypeRepository(CallOffDbContext context) : LookupRepository<RoleType>(context), IRoleTypeRepository;

public class CompetenceTypeRepository(CallOffDbContext context) : LookupRepository<CompetenceType>(context), ICompetenceTypeRepository;
