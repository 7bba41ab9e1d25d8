#pragma warning disable 1591

namespace BrireTo.BrasaTor.XLCardWCFService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class XLFKServiceClient : System.ServiceModel.ClientBase<BrireTo.BrasaTor.XLCardWCFService.IXLFKService>, BrireTo.BrasaTor.XLCardWCFService.IXLFKService {
        public XLFKServiceClient() {
        }
        
        public XLFKServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public XLFKServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public XLFKServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public XLFKServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string SaleCard(string parameter) {
            return base.Channel.SaleCard(parameter);
        }
        
        public string BackCard(string parameter) {
            return base.Channel.BackCard(parameter);
        }
        
        public string Activation(string parameter) {
            return base.Channel.Activation(parameter);
        }
        
        public string SearchBalance(string parameter) {
            return base.Channel.SearchBalance(parameter);
        }
        
        public string Consumption(string parameter) {
            return base.Channel.Consumption(parameter);
        }
        
        public string SearchXFStatus(string parameter) {
            return base.Channel.SearchXFStatus(parameter);
        }
        
        public string Correct(string parameter) {
            return base.Channel.Correct(parameter);
        }
        
        public string Refund(string parameter) {
            return base.Channel.Refund(parameter);
        }
        
        public string Reconciliation(string parameter) {
            return base.Channel.Reconciliation(parameter);
        }
    }
}
#pragma warning restore 1591
