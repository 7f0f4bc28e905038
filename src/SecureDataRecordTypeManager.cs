/*
 * Maps each RECORD_TYPES value to the label shown to the user through one static switch that
 * returns fixed English text.
 */
namespace SecureDataOrganizerApp
{
  class SecureDataRecordTypeManager
  {
    public enum RECORD_TYPES
    {
      rt__UNDEFINED,
      rt__USERNAME_AND_PASSWORD,
      rt__USERNAMEONLY,
      rt__PASSWORDONLY,
      rt__CREDITCARD,
      rt__ACCOUNTNUMBER,
      rt__GENERALTEXT,
      rt__OTHERITEM,
      rt__CODEORCOMBINATION
    }


    public static string translateSecureDataRecordType (RECORD_TYPES recordType)
    {
      switch (recordType)
      {
        case RECORD_TYPES.rt__USERNAME_AND_PASSWORD:
          return "Username and Password";
        case RECORD_TYPES.rt__PASSWORDONLY:
          return "Password Only";
        case RECORD_TYPES.rt__USERNAMEONLY:
          return "Username Only";
        case RECORD_TYPES.rt__GENERALTEXT:
          return "General Text";
        case RECORD_TYPES.rt__OTHERITEM:
          return "Miscellaneous Data";
        case RECORD_TYPES.rt__ACCOUNTNUMBER:
          return "Account Number";
        case RECORD_TYPES.rt__CREDITCARD:
          return "Credit Card";
        case RECORD_TYPES.rt__CODEORCOMBINATION:
          return "Code or Combination";
        case RECORD_TYPES.rt__UNDEFINED:
          return "Undefined";
        default:
         // Reached by an integer cast to RECORD_TYPES that matches no member; the enum formats as
         // its number, so (RECORD_TYPES)42 yields "{unknown recordType: 42}".
         return "{unknown recordType: " + recordType + "}";
      }
    }

  }
}
