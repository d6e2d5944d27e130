namespace Agilent.TMFramework.InstrumentIO.MessageFramework
{
    /// <summary>
    /// VISA completion and error codes (the values of the VISA standard), for naming the status
    /// that a traced VISA call returned.
    /// </summary>
    public static class VisaConst
    {
        public const int VI_SUCCESS = 0x00000000;
        public const int VI_SUCCESS_EVENT_EN = 0x3FFF0002;
        public const int VI_SUCCESS_EVENT_DIS = 0x3FFF0003;
        public const int VI_SUCCESS_QUEUE_EMPTY = 0x3FFF0004;
        public const int VI_SUCCESS_TERM_CHAR = 0x3FFF0005;
        public const int VI_SUCCESS_MAX_CNT = 0x3FFF0006;
        public const int VI_WARN_QUEUE_OVERFLOW = 0x3FFF000C;
        public const int VI_WARN_CONFIG_NLOADED = 0x3FFF0077;
        public const int VI_SUCCESS_DEV_NPRESENT = 0x3FFF007D;
        public const int VI_SUCCESS_TRIG_MAPPED = 0x3FFF007E;
        public const int VI_SUCCESS_QUEUE_NEMPTY = 0x3FFF0080;
        public const int VI_WARN_NULL_OBJECT = 0x3FFF0082;
        public const int VI_WARN_NSUP_ATTR_STATE = 0x3FFF0084;
        public const int VI_WARN_UNKNOWN_STATUS = 0x3FFF0085;
        public const int VI_WARN_NSUP_BUF = 0x3FFF0088;
        public const int VI_SUCCESS_NCHAIN = 0x3FFF0098;
        public const int VI_SUCCESS_NESTED_SHARED = 0x3FFF0099;
        public const int VI_SUCCESS_NESTED_EXCLUSIVE = 0x3FFF009A;
        public const int VI_SUCCESS_SYNC = 0x3FFF009B;
        public const int VI_WARN_EXT_FUNC_NIMPL = 0x3FFF00A9;
        public const int VI_ERROR_SYSTEM_ERROR = unchecked((int)0xBFFF0000);
        public const int VI_ERROR_INV_OBJECT = unchecked((int)0xBFFF000E);
        public const int VI_ERROR_RSRC_LOCKED = unchecked((int)0xBFFF000F);
        public const int VI_ERROR_INV_EXPR = unchecked((int)0xBFFF0010);
        public const int VI_ERROR_RSRC_NFOUND = unchecked((int)0xBFFF0011);
        public const int VI_ERROR_INV_RSRC_NAME = unchecked((int)0xBFFF0012);
        public const int VI_ERROR_INV_ACC_MODE = unchecked((int)0xBFFF0013);
        public const int VI_ERROR_TMO = unchecked((int)0xBFFF0015);
        public const int VI_ERROR_CLOSING_FAILED = unchecked((int)0xBFFF0016);
        public const int VI_ERROR_INV_DEGREE = unchecked((int)0xBFFF001B);
        public const int VI_ERROR_INV_JOB_ID = unchecked((int)0xBFFF001C);
        public const int VI_ERROR_NSUP_ATTR = unchecked((int)0xBFFF001D);
        public const int VI_ERROR_NSUP_ATTR_STATE = unchecked((int)0xBFFF001E);
        public const int VI_ERROR_ATTR_READONLY = unchecked((int)0xBFFF001F);
        public const int VI_ERROR_INV_LOCK_TYPE = unchecked((int)0xBFFF0020);
        public const int VI_ERROR_INV_ACCESS_KEY = unchecked((int)0xBFFF0021);
        public const int VI_ERROR_INV_EVENT = unchecked((int)0xBFFF0026);
        public const int VI_ERROR_INV_MECH = unchecked((int)0xBFFF0027);
        public const int VI_ERROR_HNDLR_NINSTALLED = unchecked((int)0xBFFF0028);
        public const int VI_ERROR_INV_HNDLR_REF = unchecked((int)0xBFFF0029);
        public const int VI_ERROR_INV_CONTEXT = unchecked((int)0xBFFF002A);
        public const int VI_ERROR_QUEUE_OVERFLOW = unchecked((int)0xBFFF002D);
        public const int VI_ERROR_NENABLED = unchecked((int)0xBFFF002F);
        public const int VI_ERROR_ABORT = unchecked((int)0xBFFF0030);
        public const int VI_ERROR_RAW_WR_PROT_VIOL = unchecked((int)0xBFFF0034);
        public const int VI_ERROR_RAW_RD_PROT_VIOL = unchecked((int)0xBFFF0035);
        public const int VI_ERROR_OUTP_PROT_VIOL = unchecked((int)0xBFFF0036);
        public const int VI_ERROR_INP_PROT_VIOL = unchecked((int)0xBFFF0037);
        public const int VI_ERROR_BERR = unchecked((int)0xBFFF0038);
        public const int VI_ERROR_IN_PROGRESS = unchecked((int)0xBFFF0039);
        public const int VI_ERROR_INV_SETUP = unchecked((int)0xBFFF003A);
        public const int VI_ERROR_QUEUE_ERROR = unchecked((int)0xBFFF003B);
        public const int VI_ERROR_ALLOC = unchecked((int)0xBFFF003C);
        public const int VI_ERROR_INV_MASK = unchecked((int)0xBFFF003D);
        public const int VI_ERROR_IO = unchecked((int)0xBFFF003E);
        public const int VI_ERROR_INV_FMT = unchecked((int)0xBFFF003F);
        public const int VI_ERROR_NSUP_FMT = unchecked((int)0xBFFF0041);
        public const int VI_ERROR_LINE_IN_USE = unchecked((int)0xBFFF0042);
        public const int VI_ERROR_NSUP_MODE = unchecked((int)0xBFFF0046);
        public const int VI_ERROR_SRQ_NOCCURRED = unchecked((int)0xBFFF004A);
        public const int VI_ERROR_INV_SPACE = unchecked((int)0xBFFF004E);
        public const int VI_ERROR_INV_OFFSET = unchecked((int)0xBFFF0051);
        public const int VI_ERROR_INV_WIDTH = unchecked((int)0xBFFF0052);
        public const int VI_ERROR_NSUP_OFFSET = unchecked((int)0xBFFF0054);
        public const int VI_ERROR_NSUP_VAR_WIDTH = unchecked((int)0xBFFF0055);
        public const int VI_ERROR_WINDOW_NMAPPED = unchecked((int)0xBFFF0057);
        public const int VI_ERROR_RESP_PENDING = unchecked((int)0xBFFF0059);
        public const int VI_ERROR_NLISTENERS = unchecked((int)0xBFFF005F);
        public const int VI_ERROR_NCIC = unchecked((int)0xBFFF0060);
        public const int VI_ERROR_NSYS_CNTLR = unchecked((int)0xBFFF0061);
        public const int VI_ERROR_NSUP_OPER = unchecked((int)0xBFFF0067);
        public const int VI_ERROR_INTR_PENDING = unchecked((int)0xBFFF0068);
        public const int VI_ERROR_ASRL_PARITY = unchecked((int)0xBFFF006A);
        public const int VI_ERROR_ASRL_FRAMING = unchecked((int)0xBFFF006B);
        public const int VI_ERROR_ASRL_OVERRUN = unchecked((int)0xBFFF006C);
        public const int VI_ERROR_TRIG_NMAPPED = unchecked((int)0xBFFF006E);
        public const int VI_ERROR_NSUP_ALIGN_OFFSET = unchecked((int)0xBFFF0070);
        public const int VI_ERROR_USER_BUF = unchecked((int)0xBFFF0071);
        public const int VI_ERROR_RSRC_BUSY = unchecked((int)0xBFFF0072);
        public const int VI_ERROR_NSUP_WIDTH = unchecked((int)0xBFFF0076);
        public const int VI_ERROR_INV_PARAMETER = unchecked((int)0xBFFF0078);
        public const int VI_ERROR_INV_PROT = unchecked((int)0xBFFF0079);
        public const int VI_ERROR_INV_SIZE = unchecked((int)0xBFFF007B);
        public const int VI_ERROR_WINDOW_MAPPED = unchecked((int)0xBFFF0080);
        public const int VI_ERROR_NIMPL_OPER = unchecked((int)0xBFFF0081);
        public const int VI_ERROR_INV_LENGTH = unchecked((int)0xBFFF0083);
        public const int VI_ERROR_INV_MODE = unchecked((int)0xBFFF0091);
        public const int VI_ERROR_SESN_NLOCKED = unchecked((int)0xBFFF009C);
        public const int VI_ERROR_MEM_NSHARED = unchecked((int)0xBFFF009D);
        public const int VI_ERROR_LIBRARY_NFOUND = unchecked((int)0xBFFF009E);
        public const int VI_ERROR_NSUP_INTR = unchecked((int)0xBFFF009F);
        public const int VI_ERROR_INV_LINE = unchecked((int)0xBFFF00A0);
        public const int VI_ERROR_FILE_ACCESS = unchecked((int)0xBFFF00A1);
        public const int VI_ERROR_FILE_IO = unchecked((int)0xBFFF00A2);
        public const int VI_ERROR_NSUP_LINE = unchecked((int)0xBFFF00A3);
        public const int VI_ERROR_NSUP_MECH = unchecked((int)0xBFFF00A4);
        public const int VI_ERROR_INTF_NUM_NCONFIG = unchecked((int)0xBFFF00A5);
        public const int VI_ERROR_CONN_LOST = unchecked((int)0xBFFF00A6);
    }
}
