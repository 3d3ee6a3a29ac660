namespace WorkBench
{
    /// <summary>
    /// Contains strings that will be rendered into the certificate file. This is because, one of the consignees for CPU SOMs
    /// requests that we include their order information in the certificate. 
    /// </summary>
    public class CertificateDetails
    {

        #region Props
        /// <summary>
        /// Every field starts as an empty string, so a certificate rendered from the parameterless
        /// constructor prints blanks rather than failing on null.
        /// </summary>
        public string custName = "";
        public string custPh = "";
        public string custContact = "";
        public string custPO = "";

        public string distName = "";
        public string distPh = "";
        public string distContact = "";
        public string distInv = "";
        #endregion

        #region Construct
        public CertificateDetails()
        { 
        
        }

        /// <summary>
        /// Values are copied as given with no checks; a null argument replaces the empty-string
        /// default with null.
        /// </summary>
        public CertificateDetails(
            string custName, 
            string custPh, 
            string custContact, 
            string custPO, 

            string distName, 
            string distPh, 
            string distContact, 
            string distInv )
        {
            this.custName = custName;
            this.custPh = custPh;
            this.custContact = custContact;
            this.custPO = custPO;

            this.distName = distName;
            this.distPh = distPh;
            this.distContact = distContact;
            this.distInv = distInv;
        }

        #endregion
    }
}
