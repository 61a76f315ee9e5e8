/*
 * Sends an email through Azure Communication Services, using a connection string and a sender
 * address read from configuration. Each call builds a new EmailClient and fills a fixed plain-text
 * and HTML body; only the recipient and the subject come from the caller.
 */
using Application.Interfaces.Communication;
using Azure;
using Azure.Communication.Email;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace Application.Services;

public class EmailService : IEmailService
{
    private readonly IConfiguration _configuration;
    private readonly ILogger<EmailService> _logger;

    public EmailService(IConfiguration configuration, ILogger<EmailService> logger)
    {
        _configuration = configuration;
        _logger = logger;
    }

    public void SendEmail(string recipient, string subject)
    {
        var emailClient = new EmailClient(_configuration["CommunicationResource:ConnectionString"]);
        var emailContent = new EmailContent(subject)
        {
            // Body of Email message as plain text
            PlainText = "Hello world!", 
        
            // Body of Email message as HTML
            Html = @"<html><h1>Title</h1><body>Hello world!</body></html>",
        }; 

        var emailMessage = new EmailMessage(
            senderAddress: _configuration["CommunicationResource:SenderAddress"],
            recipientAddress: recipient,
            content: emailContent);

        try
        {
            // WaitUntil.Completed makes this call block until the service reports a final status
            // for the send operation.
            var emailSendOperation = emailClient.Send(WaitUntil.Completed, emailMessage);
            _logger.LogInformation("Email sent. Status = {status}", emailSendOperation.Value.Status);

            /// Get the OperationId so that it can be used for tracking the message for troubleshooting
            string operationId = emailSendOperation.Id;
            _logger.LogInformation("Email operation id = {operationId}", operationId);
        }
        catch (RequestFailedException ex)
        {
            // A RequestFailedException is logged and not rethrown, so the caller gets no sign that
            // sending failed; other exception types propagate.
            _logger.LogError("Email send operation failed with error code: {errorCode}, message: {message}", ex.ErrorCode, ex.Message);
        }
    }
}
