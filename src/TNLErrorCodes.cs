/*
 * Lists export and FTP transmission failures as numeric codes. Each code carries its message in a
 * DescriptionAttribute, which can be read back through reflection.
 */
using System.ComponentModel;

namespace WLTNTNLModel
{
    /// <summary>
    /// Declared with no access modifier, so the enum is internal to its assembly. Values are
    /// explicit, so reordering members keeps every code.
    /// </summary>
    enum TNLErrorCodes
    {
        [DescriptionAttribute("Export filename is missing.")]
        ERR_FILENAME_MISSING = 0x00000400,
        [DescriptionAttribute("Export file is missing.")]
        ERR_FILE_MISSING = 0x00000401,
        [DescriptionAttribute("Error conneting to an FTP session.")]
        ERR_FTP_SESSION = 0x00000402,
        [DescriptionAttribute("Error creating internet object.")]
        ERR_INTERNET_OBJECT = 0x00000403,
        [DescriptionAttribute("EDI transmission to the carrier failed.")]
        ERR_FILE_TRANSMISSION_FAILED = 0x00000404,
        [DescriptionAttribute("FTP site URL is missing.")]
        ERR_FTP_SITE_MISSING = 0x00000406,
        [DescriptionAttribute("Login to connect to FTP is missing.")]
        ERR_FTP_LOGIN_MISSING = 0x00000407,
    }
}
