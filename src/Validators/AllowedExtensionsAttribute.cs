/*
 * Validation attribute for uploaded files that checks the extension against a permitted list,
 * limits files whose name contains "CV" to the first two permitted extensions, and compares the
 * leading bytes against known signatures. The checks run in that order, and the first failure
 * becomes the error message. Values that are not IFormFile pass.
 */
using System.ComponentModel.DataAnnotations;
using System.Text;
using Microsoft.AspNetCore.Http;

namespace Application.Validators;

public class AllowedExtensionsAttribute : ValidationAttribute
{
    private string[] _extensions;

    /// <summary>
    /// Signature byte prefixes grouped by extension; one extension may have several accepted
    /// prefixes.
    /// </summary>
    private static readonly Dictionary<string, List<byte[]>> _fileSignatures = new()
    {
        { ".docx", [[0x50, 0x4B, 0x03, 0x04], [0x50, 0x4B, 0x05, 0x06], [0x50, 0x4B, 0x07, 0x08]] },
        {".pdf", [[0x25, 0x50, 0x44, 0x46, 0x2D]]},
        {".doc",  new List<byte[]>{new byte[] {0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1} } },
    };

    public AllowedExtensionsAttribute(string[] permittedExtensions)
    {
        _extensions = permittedExtensions;
    }

    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        if(value is IFormFile file)
        {
            string extension = Path.GetExtension(file.FileName).ToLowerInvariant();
            StringBuilder extensions = new();

            // The match is exact and case-sensitive against the array, while the file's extension
            // was lowercased, so permitted entries need a leading dot and lowercase letters.
            if (string.IsNullOrEmpty(extension) || !_extensions.Contains(extension))
            {
                // Each entry is prefixed with ", ", so for the entries .pdf and .docx the message
                // reads "allowed extensions, .pdf, .docx."
                foreach (string element in _extensions)
                {
                    extensions.Append(", ");
                    extensions.Append(element);
                }
                
                return new ValidationResult($"The file extension is not allowed, allowed extensions{extensions}.");
            }

            // The name check is case-sensitive, so "cv_resume.pdf" skips this rule.
            if (Path.GetFileName(file.FileName).Contains("CV"))
            {
                // Requires at least two permitted extensions, because GetValue(1) throws
                // IndexOutOfRangeException otherwise.
                if (!_extensions.GetValue(0).Equals(extension) && !_extensions.GetValue(1).Equals(extension))
                {
                    extensions.Append(_extensions.GetValue(0) + ", " + _extensions.GetValue(1));
                    
                    return new ValidationResult($"The file extension for CVs is not allowed, allowed extensions {extensions}.");
                }
            }
            
            using var reader = new BinaryReader(file.OpenReadStream());
            var allSignatures = _fileSignatures.Values.SelectMany(x => x).ToList();
            // Reads as many bytes as the longest signature; a shorter file yields fewer bytes, and
            // SequenceEqual then fails for any longer signature.
            var headerBytes = reader.ReadBytes(allSignatures.Max(m => m.Length));
            // The bytes are compared against every known signature, not only those listed for this
            // file's extension.
            var isSignatureMatch = allSignatures.Any(signature => 
                headerBytes.Take(signature.Length).SequenceEqual(signature));

            if (!isSignatureMatch)
            {
                return new ValidationResult("Signature mismatch on file.");
            }
        }

        return ValidationResult.Success;
    }
}
