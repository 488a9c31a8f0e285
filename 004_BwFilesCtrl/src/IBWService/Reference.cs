// Client of the project service (BWService.svc): the three operations SetupGrid calls.
namespace BwFilesCtrl.IBWService
{
    /// <summary>
    /// ConfigurationName ties the contract to the endpoint named IBWService.IBWService in
    /// configuration. The Namespace must match the service's own namespace for the SOAP actions to
    /// line up.
    /// </summary>
    [System.ServiceModel.ServiceContract(Namespace = "http://tempuri.org/", ConfigurationName = "IBWService.IBWService")]
    public interface IBWService
    {
        [System.ServiceModel.OperationContract]
        void BW_DoStartup();

        [System.ServiceModel.OperationContract]
        int GetProjectMetadataTemplateID(string projectNumber, string token);

        /// <summary>The template as a JSON array of field objects.</summary>
        [System.ServiceModel.OperationContract]
        string GetMetadataTemplateSetting(int templateId, string token);
    }

    /// <summary>
    /// Each call goes through ClientBase's single Channel, which is opened on first use. After that
    /// channel faults, later calls fail until a new client is created.
    /// </summary>
    public class BWServiceClient : System.ServiceModel.ClientBase<IBWService>, IBWService
    {
        /// <summary>
        /// The only constructor takes a binding and an address, so the endpoint is set in code
        /// rather than read from configuration.
        /// </summary>
        public BWServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public void BW_DoStartup()
        {
            Channel.BW_DoStartup();
        }

        public int GetProjectMetadataTemplateID(string projectNumber, string token)
        {
            return Channel.GetProjectMetadataTemplateID(projectNumber, token);
        }

        public string GetMetadataTemplateSetting(int templateId, string token)
        {
            return Channel.GetMetadataTemplateSetting(templateId, token);
        }
    }
}
