/*
 * Manages call-off file attachments in blob storage through a storage repository: it lists blob
 * names, uploads files, reads a blob's content or metadata, and deletes attachments. An upload
 * validates the whole batch against limits from configuration and uploads each file under a fresh
 * Guid. It then records the files as attachment DTOs inside the caller's CalloffDto, grouped per
 * user by the name taken from the current HTTP context. Reads of content and metadata turn
 * RequestFailedException into null, while listing and deletion log the error and rethrow it.
 */
using Application.Constants;
using Application.Interfaces.BlobStorage;
using Application.Models.CallOffDto;
using Azure;
using Domain.Entities.Shared;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.Text;

namespace Application.Services;

public class StorageService : IStorageService
{
    private IConfiguration _configuration;
    private ILogger<StorageService> _logger;
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly IStorageRepository _storageRepository;

    public StorageService(IConfiguration configuration, ILogger<StorageService> logger,
        IHttpContextAccessor httpContextAccessor, IStorageRepository storageRepository)
    {
        _configuration = configuration;
        _logger = logger;
        _httpContextAccessor = httpContextAccessor;
        _storageRepository = storageRepository;
    }

    public async Task<IList<string>> GetAllFileNamesInContainer()
    {
        try
        {
            // The repository returns pages of blobs, and the Values of each page are flattened
            // into one list of names.
            var pages = await _storageRepository.GetAllBlobsAsync();
            IList<string> files = new List<string>();
            await foreach (var blob in pages)
            {
                var fileNames = blob.Values.Select(x => x.Name);
                foreach (var fileName in fileNames)
                {
                    files.Add(fileName);
                    _logger.LogInformation("Blob name: {}", fileName);
                }
            }

            return files;
        }
        catch (RequestFailedException e)
        {
            // Logs the status and the error code, then rethrows so the caller still sees the
            // storage failure.
            _logger.LogError("HTTP error code {status}: {message}", e.Status, e.ErrorCode);
            _logger.LogError("{message}", e.Message);
            throw;
        }
    }

    public async Task<CalloffDto> UploadBlobsAsync(IEnumerable<IFormFile> files, AttachmentType attachmentType,
        CalloffDto calloffDto, string? notes = null)
    {
        // The batch is rejected before any upload when two files share a name, compared
        // case-sensitively. For a.pdf, b.pdf and a.pdf there are 2 distinct names against 3 files,
        // so the exception lists a.pdf.
        var distinctFileNames = files.Select(item => item.FileName).Distinct();
        if (distinctFileNames.Count() != files.Count())
        {
            var groupedBlobNames =
                files.GroupBy(item => item.FileName)
                    .Where(group => group.Count() > 1)
                    .Select(group => group.Key)
                    .ToList();

            var blobNames = string.Join(", ", groupedBlobNames);
            throw new RequestFailedException("Filenames must be unique: " + blobNames);
        }
        // An empty batch passes the duplicate check with 0 against 0, so it is rejected here
        // instead.
        if (!files.Any())
        {
            _logger.LogInformation("No files provided for upload, skipping upload");
            throw new RequestFailedException("No files provided, skipped upload");
        }
        // A missing setting throws ArgumentException and a non-numeric one fails in long.Parse.
        // The limit covers the whole batch, so 11 files against a limit of 10 upload nothing.
        var maxNumberOfFiles = long.Parse(_configuration["FileUploadProperties:MaxNumberOfFiles"] ??
                                          throw new ArgumentException(
                                              "Missing configuration for 'MaxNumberOfFiles'"));
        if (files.Count() > maxNumberOfFiles)
        {
            _logger.LogError("Too many files provided, maximum number of files is {}", maxNumberOfFiles);
            throw new RequestFailedException($"Too many files, maximum file count {maxNumberOfFiles}");
        }
        // The size limit is compared directly with IFormFile.Length, so it is a byte count, and it
        // is checked per file inside the loop.
        var maxFileSize = long.Parse(_configuration["FileUploadProperties:MaxFileSizeForUploads"] ??
                                     throw new ArgumentException(
                                         "Missing configuration for 'MaxFileSizeForUploads'"));
        IList<SaveStatus> saveErrors = new List<SaveStatus>();
        // Uploads are attributed to the signed-in user's name, or to N/A when the identity has
        // none. That value picks out this user's existing contributions on the call-off.
        var userEmail = _httpContextAccessor.HttpContext.User.Identity?.Name ?? "N/A";
        // When no contribution matches, a new one of the matching type is built here and is added
        // to the call-off after the loop only if it received files.
        var attachmentContribution = calloffDto.AttachmentContributions.FirstOrDefault(c => c.AuthorEmail == userEmail) ??
                                      new CalloffFileContributionDto { Type = AttachmentType.ATTACHMENT };
        var cvContribution = calloffDto.CvContributions.FirstOrDefault(c => c.AuthorEmail == userEmail) ?? new CalloffFileContributionDto { Type = AttachmentType.CV };
        // Notes are applied only to CV uploads, and they replace any notes the user's CV
        // contribution already had, even when notes is null.
        if (attachmentType == AttachmentType.CV)
            cvContribution.Notes = notes;

        foreach (var file in files)
        {
            // An oversized file is recorded as a warning and skipped, and the remaining files
            // still upload.
            if (file.Length > maxFileSize)
            {
                saveErrors.Add(new SaveStatus()
                {
                    Status = Status.Warning,
                    Message = $"{file.FileName} was too large, maximum file size {maxFileSize / ApiGlobals.MegaByte}mb."
                });
                _logger.LogError("{} too large size, will not upload. Maximum filesize is {}, file to upload size is {}", 
                    file.FileName, maxFileSize, file.Length);
                continue;
            }

            try
            {
                //Upload to storage
                var fileIdForDatabase = Guid.NewGuid();
                
                // The fresh Guid is passed to the repository for the blob and also becomes the
                // attachment's Id. The returned ETag is stored alongside it.
                Response<Azure.Storage.Blobs.Models.BlobContentInfo> fileResult =
                    await _storageRepository.UploadBlobAsync(calloffDto.Id, file, fileIdForDatabase, attachmentType);
                
                switch (attachmentType)
                {
                    case AttachmentType.CV:
                         cvContribution.Files.Add(new CalloffAttachmentDto()
                         {
                             Id = fileIdForDatabase,
                             ETag = fileResult.Value.ETag.ToString(),
                             FileName = file.FileName,
                             Type = attachmentType,
                             ContentType = file.ContentType
                         });
                         break;
                    case AttachmentType.ATTACHMENT:
                        attachmentContribution.Files.Add(new CalloffAttachmentDto()
                        {
                            Id = fileIdForDatabase,
                            ETag = fileResult.Value.ETag.ToString(),
                            FileName = file.FileName,
                            Type = attachmentType,
                            ContentType = file.ContentType
                        });
                        break;
                }
                
            }
            catch (Exception e)
            {
                // Any exception from the upload or from building the DTO is recorded as a failure
                // for this file, and the loop moves on to the next file.
                saveErrors.Add(new SaveStatus()
                {
                    Status = Status.Failed,
                    Message = e.Message
                });
                _logger.LogError("Upload to storage failed, {}",e.Message);
            }
        }
        // A contribution is appended only when its AuthorEmail is empty and it gained files. One
        // found earlier by a non-empty userEmail is already in the list and was changed in place.
        if (attachmentContribution.AuthorEmail.Length == 0 && attachmentContribution.Files.Count > 0)
        {
            calloffDto.AttachmentContributions.Add(attachmentContribution);
        }

        if (cvContribution.AuthorEmail.Length == 0 && cvContribution.Files.Count > 0)
        {
            calloffDto.CvContributions.Add(cvContribution);
        }

        var sb = new StringBuilder();

        foreach (var saveError in saveErrors)
        {
            sb.AppendLine(saveError.Message);
        }

        // The caller's calloffDto already holds every file that did upload, so this exception
        // reports the skipped and failed files while the successful ones stay recorded.
        if (saveErrors.Count > 0)
            throw new RequestFailedException(
                $"Partial success, some file contained errors and were not uploaded: \r\n{sb}");

        _logger.LogInformation("All files successfully uploaded");
        return calloffDto;
    }

    public async Task<Stream?> GetBlobAsync(string fileName, Guid calloffId, AttachmentType attachmentType)
    {
        try
        {
            // A RequestFailedException is logged and turned into a null result, so callers must
            // treat null as a failed read.
            var response =
                await _storageRepository.GetBlobAsync(calloffId, fileName, attachmentType);
            return response;
        }
        catch (RequestFailedException e)
        {
            _logger.LogError("HTTP error code {status}: {message}", e.Status, e.ErrorCode);
            _logger.LogError("{message}", e.Message);
            return null;
        }
    }

    public async Task<CalloffAttachmentDto?> GetBlobMetaDataAsync(string fileName, Guid calloffId, AttachmentType attachmentType)
    {
        try
        {
            var blobInfo = await _storageRepository.GetBlobMetadataAsync(calloffId, fileName, attachmentType);
            // Only ContentType, Type and FileName are filled in; Id and ETag are left unset in
            // this DTO.
            var blobFileInfo = new CalloffAttachmentDto()
            {
                ContentType = blobInfo.Value.ContentType,
                Type = attachmentType,
                FileName = fileName
            };

            return blobFileInfo;
        }
        catch (RequestFailedException e)
        {
            _logger.LogError("HTTP error code {ErrorCode}: {Message}", e.ErrorCode, e.Message);
            return null;
        }
    }

    public async Task<CalloffDto> DeleteAttachmentAsync(string fileName, CalloffDto calloffDto, AttachmentType attachmentType)
    {
        try
        {
            // The repository performs the deletion and returns the CalloffDto.
            // RequestFailedException and FileNotFoundException are logged here and rethrown
            // unchanged.
            return await _storageRepository.DeleteBlobAsync(calloffDto, fileName, attachmentType);
        }
        catch (RequestFailedException e)
        {
            _logger.LogError("HTTP error code {ErrorCode}: {Message}", e.ErrorCode, e.Message);
            throw;
        }
        catch (FileNotFoundException e)
        {
            _logger.LogError("{message}", e.Message);
            throw;
        }
    }
}
