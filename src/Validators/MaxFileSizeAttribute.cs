/*
 * Validation attribute that rejects files larger than a size set in megabytes. The byte limit is
 * computed once in the constructor from ApiGlobals.MegaByte. Null values, values that are not
 * IFormFile and zero-length files are all reported as empty.
 */
using System.ComponentModel.DataAnnotations;
using Application.Constants;
using Microsoft.AspNetCore.Http;

namespace Application.Validators
{
    public class MaxFileSizeAttribute : ValidationAttribute
    {
        private readonly int _maxMegabyteSize;
        private readonly int _maxFileSize;

        public MaxFileSizeAttribute(int megabytes)
        {
            _maxMegabyteSize = megabytes;

            // The limit is an int product, so the megabyte count must stay small enough for the
            // product to fit in an int.
            _maxFileSize = _maxMegabyteSize * ApiGlobals.MegaByte;
        }

        protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
        {
            if(value is not IFormFile file || file.Length == 0)
            {
                return new ValidationResult("File is empty");
            }
            else if(_maxFileSize < file.Length)
            {
                return new ValidationResult($"Maximum allowed file size is {_maxMegabyteSize} megabytes");
            }

            return ValidationResult.Success;
        }
    }
}
