/*
 * Uploads, downloads and deletes call-off files. The calloff is loaded first, the storage service
 * changes the blobs and returns the changed calloff, and UpdateCallOffAsync saves it under the
 * caller's role. A calloff that cannot be loaded ends the request with the status the service
 * gave.
 */
using Application.Constants;
using Application.Interfaces.BlobStorage;
using Application.Interfaces.CallOff;
using Application.Models;
using Azure;
using Microsoft.AspNetCore.Mvc;

namespace Api.Controllers;

/// <summary>
/// Files of a calloff: each change to its files is saved to the calloff through the same role rule
/// as a calloff update.
/// </summary>
[Route(ApiRoutes.Storage)]
public class StorageController(IStorageService storageService, ICallOffService callOffService) : ApiControllerBase
{
    /// <summary>
    /// The single file is wrapped in a one-element collection so both upload routes share
    /// StoreAsync; only this form checks extension and size on its property.
    /// </summary>
    [HttpPost(ApiEndpoints.StoreAttachment)]
    public Task<IActionResult> StoreAttachment([FromForm] FileUploadRequest request) => StoreAsync([request.File], request);

    [HttpPost(ApiEndpoints.StoreAttachments)]
    public Task<IActionResult> StoreAttachments([FromForm] FilesUploadRequest request) => StoreAsync(request.Files, request);

    [HttpGet(ApiEndpoints.GetAttachment)]
    public async Task<IActionResult> GetAttachment(Guid calloffId, string fileName, AttachmentType attachmentType)
    {
        var content = await storageService.GetBlobAsync(fileName, calloffId, attachmentType);
        // A missing blob gives 404 before metadata is read, and missing metadata falls back to a
        // generic binary content type.
        if (content is null) return NotFound();
        var metadata = await storageService.GetBlobMetaDataAsync(fileName, calloffId, attachmentType);
        return File(content, metadata?.ContentType ?? "application/octet-stream", fileName);
    }

    [HttpDelete(ApiEndpoints.DeleteAttachment)]
    public async Task<IActionResult> DeleteAttachment(Guid calloffId, string fileName, AttachmentType attachmentType)
    {
        var calloff = await callOffService.GetAsyncBy(calloffId);
        if (calloff.Value is null) return StatusCode((int)calloff.StatusCode);
        try
        {
            // The storage service returns the calloff without the file, and that calloff is saved
            // like any update; a file the calloff does not list becomes a 404 with the exception
            // text.
            return await UpdateCallOffAsync(callOffService, await storageService.DeleteAttachmentAsync(fileName, calloff.Value, attachmentType));
        }
        catch (FileNotFoundException e)
        {
            return NotFound(e.Message);
        }
    }

    [HttpGet(ApiEndpoints.List)]
    public Task<IList<string>> List() => storageService.GetAllFileNamesInContainer();

    private async Task<IActionResult> StoreAsync(IEnumerable<IFormFile> files, CalloffFileRequest request)
    {
        var calloff = await callOffService.GetAsyncBy(request.CalloffId);
        if (calloff.Value is null) return StatusCode((int)calloff.StatusCode);
        try
        {
            // Blobs are uploaded before the calloff is saved, and an Azure storage error becomes a
            // 400 with its message.
            var changed = await storageService.UploadBlobsAsync(files, request.AttachmentType, calloff.Value, request.Notes);
            return await UpdateCallOffAsync(callOffService, changed);
        }
        catch (RequestFailedException e)
        {
            return BadRequest(e.Message);
        }
    }
}
