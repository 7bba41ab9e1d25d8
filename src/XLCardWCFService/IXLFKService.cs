namespace BrireTo.BrasaTor.XLCardWCFService {
    using System;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="XLCardWCFService.IXLFKService")]
    public interface IXLFKService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IXLFKService/SaleCard", ReplyAction="http://tempuri.org/IXLFKService/SaleCardResponse")]
        string SaleCard(string parameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IXLFKService/BackCard", ReplyAction="http://tempuri.org/IXLFKService/BackCardResponse")]
        string BackCard(string parameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IXLFKService/Activation", ReplyAction="http://tempuri.org/IXLFKService/ActivationResponse")]
        string Activation(string parameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IXLFKService/SearchBalance", ReplyAction="http://tempuri.org/IXLFKService/SearchBalanceResponse")]
        string SearchBalance(string parameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IXLFKService/Consumption", ReplyAction="http://tempuri.org/IXLFKService/ConsumptionResponse")]
        string Consumption(string parameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IXLFKService/SearchXFStatus", ReplyAction="http://tempuri.org/IXLFKService/SearchXFStatusResponse")]
        string SearchXFStatus(string parameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IXLFKService/Correct", ReplyAction="http://tempuri.org/IXLFKService/CorrectResponse")]
        string Correct(string parameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IXLFKService/Refund", ReplyAction="http://tempuri.org/IXLFKService/RefundResponse")]
        string Refund(string parameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IXLFKService/Reconciliation", ReplyAction="http://tempuri.org/IXLFKService/ReconciliationResponse")]
        string Reconciliation(string parameter);
    }
}
