/*
 * Sends payment request telegrams to a local card terminal through the native KSCATApproval
 * function and turns its fixed-width reply into an anonymous result object. Invoke stores the
 * caller's dynamic input in paymentData and routes on its type field to one of three payment
 * methods. Each method frames the caller's telegram with STX/ETX control characters and a
 * four-digit length, calls KSCATApproval with a 4096-byte reply buffer, and reads fields from that
 * buffer at fixed offsets under the Korean code page. The barcode path may make two native calls:
 * the first asks for a QR code and the second embeds that code in the approval telegram. Reply
 * codes that mark failure are turned into Korean text by getErrorMessage.
 */
namespace KsnetKSCAT {
    using System;

    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading.Tasks;

    /// <summary>
    /// Each instance keeps one paymentData between Invoke and EasyPayment, and each Invoke
    /// overwrites it, so the barcode path reads whichever input reached Invoke most recently.
    /// </summary>
    public class Startup {
        /// CATApproval
        [DllImport(@"C:\KSCAT\ksnetcomm.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 KSCATApproval(byte[] responseTelegram, string ip, Int32 port, string requestTelegram, Int32 RequestLen, Int32 option);

        //전역변수 선언부 
        public dynamic paymentData;

        /// <summary>
        /// Copies ip, port, telegram and type from the dynamic input and dispatches on type. Only
        /// the exact strings "card" and "barcode" select the card and barcode paths; any other
        /// value, including null or a different case such as "Card", falls through to CatPayment.
        /// The method contains no await, so the native exchange runs synchronously and the task is
        /// already complete when it is returned.
        /// </summary>
        public async Task<object> Invoke(dynamic input)
        {
            string ip = "";
            Int32 port = 0;
            string telegram = "";
            string type = "";

            ip = input.ip;
            // Each dynamic member is converted at run time, so a port value that cannot be
            // converted to Int32 throws here, before any native call is made.
            port = input.port;
            telegram = input.telegram;
            type = input.type;
            // This must happen before the dispatch below, because EasyPayment reads
            // paymentData.qrcode instead of taking the QR code as a parameter.
            paymentData = input;

              if (type == "card")
            {
                return CardPayment(ip, port, telegram);
            }
            else if (type == "barcode")
            {
                return EasyPayment(ip, port, telegram);
            }
            else
            {
                return CatPayment(ip, port, telegram);
            }
        }


        /// <summary>
        /// Frames the request as length + STX + telegram + ETX + CR, where the four-digit length
        /// covers everything after itself. For example, a 100-character telegram gives 103 framed
        /// characters, the prefix "0103", and 107 characters sent. Success is judged only by the
        /// single character at offset 40 being "O". The approval fields after it are read at fixed
        /// byte offsets.
        /// </summary>
        public object CardPayment(string ip, Int32 port, string telegram) {
            byte[] responseTelegram = new byte[4096];

            Int32 readCnt = 0;
            string telegramLen = string.Empty;

            //전송전문
            string STX;
            // STX (0x02), ETX (0x03) and CR (0x0D) are single control characters, so each one adds
            // exactly one to the counted length.
            STX = Convert.ToChar(0x02).ToString();
            string ETX;
            ETX = Convert.ToChar(0x03).ToString();
            string CR;
            CR = Convert.ToChar(0x0D).ToString();

            string requestTelegram = "";

            // Offsets and counts passed to GetString below are byte positions in the reply buffer,
            // decoded with this Korean code page.
            Encoding encoding = Encoding.GetEncoding("ks_c_5601-1987");

            requestTelegram = STX + telegram + ETX + CR;
            // The format {0:0000} pads to four digits, so 57 becomes "0057". A length above 9999
            // would print more than four digits, because the format never truncates.
            telegramLen = string.Format("{0:0000}", requestTelegram.Length);
            requestTelegram = telegramLen + requestTelegram;
            // A blittable byte array is pinned for the native call, so bytes written on the native
            // side land in responseTelegram itself, and the code reads the reply from that same
            // array afterwards.
            readCnt = KSCATApproval(responseTelegram, ip, port, requestTelegram, requestTelegram.Length, 0);

    if (encoding.GetString(responseTelegram, 40, 1).Trim() == "O")          //응답코드 == 0000
    {                                                                   //승인 정상처리
        Console.WriteLine("Error Code: 0000");

        // The data member decodes all 4096 bytes. Trim removes white space but not NUL characters,
        // so bytes the reply did not fill stay in the string as '\0'.
        var result = new
        {
            sucsess = true,
            RESPONSECODE = encoding.GetString(responseTelegram, 40, 1).Trim(),
            ERRORMSG = encoding.GetString(responseTelegram, 41, 4).Trim(),
            MESSAGE = "거래 승인",
            resultData = new
            {
                date = encoding.GetString(responseTelegram, 49, 6).Trim(),                                 // 승인일자 6
                time = encoding.GetString(responseTelegram, 55, 6).Trim(),                                 // 승인시각 6
                actionType = encoding.GetString(responseTelegram, 61, 1).Trim(),                                 // 거래구분 1
                cardNumber = encoding.GetString(responseTelegram, 62, 16).Trim(),                                 // 카드번호 16
                cardName = encoding.GetString(responseTelegram, 78, 16).Trim(),                                 // 카드사명 16
                approveNum = encoding.GetString(responseTelegram, 94, 12).Trim(),                                 // 승인번호 12
                affiliateNum = encoding.GetString(responseTelegram, 106, 20).Trim(),                                 // 가맹점번호 20
                resNumber = encoding.GetString(responseTelegram, 126, 15).Trim(),                                 // 사업자등록번호 15
                agreeType = encoding.GetString(responseTelegram, 141, 2).Trim(),                                 // 약정구분 2
                installmentMonth = encoding.GetString(responseTelegram, 143, 16).Trim(),                                 // 할부개월 16
                paymentType = encoding.GetString(responseTelegram, 159, 2).Trim(),                                 // 결제종류 2
                paymentTypeText = encoding.GetString(responseTelegram, 161, 16).Trim(),                                 // 결제종류명 16
                errorMsg = encoding.GetString(responseTelegram, 336, 30).Trim(),                                 // 오류메세지 30
            },
            data = encoding.GetString(responseTelegram, 0, responseTelegram.Length).Trim()
        };


        return result;
    }
    else
    { // =============================================== 응답코드 ERROR !!!!! =========================================
        string err_msg = "오류가 발생하였습니다.";
        // getErrorMessage maps the four-character code at offset 41 to Korean text and falls back
        // to a default text for unknown codes, so MESSAGE is never empty.
        err_msg = getErrorMessage(encoding.GetString(responseTelegram, 41, 4).Trim());

        // Failure results carry an empty resultData and, unlike the success result, no data
        // member.
        var result = new
        {
            sucsess = false,
            RESPONSECODE = encoding.GetString(responseTelegram, 40, 1).Trim(),
            ERRORMSG = encoding.GetString(responseTelegram, 41, 4).Trim(),
            MESSAGE = err_msg,
            resultData = new
            {
            }
        };
        return result;
    }
        }

        /// <summary>
        /// Handles barcode payments in up to two native exchanges. When no QR code is supplied, a
        /// fixed "BQ" request asks the terminal for one, and its length and value are read from
        /// that reply. Otherwise the supplied code is used with its own length. In both cases the
        /// four-digit length and the code are padded to a 650-character block, appended to the
        /// caller's telegram with a trailing "X", framed and sent for approval.
        /// </summary>
        public object EasyPayment(string ip, Int32 port, string telegram) {
            byte[] responseTelegram = new byte[4096];

            Int32 readCnt = 0;
            string telegramLen = string.Empty;

            //전송전문
            string STX;
            STX = Convert.ToChar(0x02).ToString();
            string ETX;
            ETX = Convert.ToChar(0x03).ToString();
            string CR;
            CR = Convert.ToChar(0x0D).ToString();
            string requestTelegram = "";

            Encoding encoding = Encoding.GetEncoding("ks_c_5601-1987");

            // This reads the stored input, so paymentData must be set, normally by Invoke. qrcode
            // must be a string: an empty one triggers the "BQ" request below, and null fails at
            // the Length read.
            string qrCode = paymentData.qrcode;

            string pointgubun = "";
            // This is the default length prefix for a supplied code; for example, "ABC123" gives
            // "0006". A code of 10000 or more characters gives a longer prefix, because PadLeft
            // never truncates.
            string addLen = qrCode.Length.ToString().PadLeft(4, '0');
            string addCode = qrCode;
            
            if(qrCode.Length == 0) { //큐알코드 생성 
                // The request is "BQ" followed by 16 spaces, then ETX and CR, for 20 characters in
                // all.
                requestTelegram = "BQ                " +	ETX + CR;
                telegramLen = string.Format("{0:0000}", requestTelegram.Length);
                // Unlike the other frames, STX comes before the length here: STX + "0020" + the 20
                // characters, 25 characters sent.
                requestTelegram = STX + telegramLen + requestTelegram;
                readCnt = KSCATApproval(responseTelegram, ip, port, requestTelegram, requestTelegram.Length, 0);
                // Console output here and further down only traces the exchange; it does not
                // change any result.
                Console.WriteLine(encoding.GetString(responseTelegram, 0, responseTelegram.Length).Trim());
                // This reply keeps its result code at offsets 7-10, not at offsets 40-44 as in the
                // approval reply. Only "0000" lets the flow continue to the approval request.
                if (encoding.GetString(responseTelegram, 7, 4).Trim() != "0000")
                {   string err_msg = "오류가 발생하였습니다.";
                    err_msg = getErrorMessage(encoding.GetString(responseTelegram, 7, 4).Trim());

                    // RESPONSECODE is the literal "X" here, while ERRORMSG holds the
                    // four-character code from offset 7.
                    var result = new
                    {
                        sucsess = false,
                        RESPONSECODE = "X",
                        ERRORMSG = encoding.GetString(responseTelegram, 7, 4).Trim(),
                        MESSAGE = err_msg,

                        resultData = new
                        {
                        }
                    };
                    return result;
                }
                pointgubun = encoding.GetString(responseTelegram, 11, 1).Trim();
                // addLen is the four characters at offset 12 and sets how many bytes of code
                // follow from offset 16. A non-numeric value makes Convert.ToInt32 throw, and
                // offset 16 plus that length must fit in the 4096-byte buffer or GetString throws.
                addLen = encoding.GetString(responseTelegram, 12, 4).Trim();
                addCode = encoding.GetString(responseTelegram, 16, Convert.ToInt32(addLen)).Trim();

                Console.WriteLine("------------------------------------");          
                Console.WriteLine(addLen);
                Console.WriteLine((addCode + addLen).Length);
                Console.WriteLine("------------------------------------");          
            }
            // For example, addLen "0006" and code "ABC123" give "0006ABC123" followed by 640
            // spaces. A block already longer than 650 characters is kept whole, not cut. This
            // padded value is only printed; the next append builds the same block again.
            qrCode = (addLen + addCode).PadRight(650, ' '); //큐알코드는 650자리 LEN+DATA 스프린트.

            Console.WriteLine(qrCode);

            telegram += (addLen + addCode).PadRight(650, ' '); //큐알코드는 650자리 LEN+DATA 스프린트.;
            telegram += "X";

            // Framed like CardPayment: length, then STX + telegram + ETX + CR. The count is the
            // caller's telegram plus 654 characters (the 650-character block, "X", STX, ETX and
            // CR), so a 100-character telegram gives "0754" and 758 characters sent.
            requestTelegram = STX + telegram + ETX + CR;
            Console.WriteLine(telegram);
            telegramLen = string.Format("{0:0000}", requestTelegram.Length);
            Console.WriteLine(telegramLen);
            requestTelegram = telegramLen + requestTelegram;

            Console.WriteLine(requestTelegram);

            // The new zeroed array means any byte the approval reply does not write reads as zero,
            // rather than as a leftover from the "BQ" reply.
            responseTelegram = new byte[4096];
            readCnt = KSCATApproval(responseTelegram, ip, port, requestTelegram, requestTelegram.Length, 0);

            // This is the same success test as in CardPayment, but the approval fields sit at
            // different offsets, starting at 149.
            if (encoding.GetString(responseTelegram, 40, 1).Trim() == "O") //응답코드 == 0000
            { //승인 정상처리
            Console.WriteLine("Error Code: 0000");
            var result = new
            {
                sucsess = true,
                RESPONSECODE = encoding.GetString(responseTelegram, 40, 1).Trim(),
                ERRORMSG = encoding.GetString(responseTelegram, 41, 4).Trim(),
                MESSAGE = "거래 승인",
                resultData = new
                {
                    date = encoding.GetString(responseTelegram, 149, 6).Trim(),                     // 승인일자 6
                    time = encoding.GetString(responseTelegram, 155, 6).Trim(),                     // 승인시각 6
                    approveNum = encoding.GetString(responseTelegram, 162, 16).Trim(),              // 승인번호 16
                    buyerName = encoding.GetString(responseTelegram, 178, 16).Trim(),               // 구매자명 16
                    buyerTel = encoding.GetString(responseTelegram, 194, 30).Trim(),                // 구매자전화번호 30
                    buyerEamil = encoding.GetString(responseTelegram, 224, 30).Trim(),              // 구매자이메일 30
                    enc_data = encoding.GetString(responseTelegram, 254, 20).Trim(),                // 암호화 데이터 20
                    bank_sno = encoding.GetString(responseTelegram, 274, 20).Trim(),                // 은행 일련번호 20
                    bankCode = encoding.GetString(responseTelegram, 294, 2).Trim(),                 // 은행코드 2
                    bankName = encoding.GetString(responseTelegram, 296, 16).Trim(),                // 은행명 16
                    terminalType = encoding.GetString(responseTelegram, 312, 2).Trim(),             // 단말기 구분 2
                    terminalTypeText = encoding.GetString(responseTelegram, 314, 16).Trim(),        // 단말기 구분명 16
                    errCode = encoding.GetString(responseTelegram, 396, 3).Trim(),                  // 오류코드 3
                    tid = encoding.GetString(responseTelegram, 399, 16).Trim(),               // 모바일 transction op id 16
                    uwalletMid = encoding.GetString(responseTelegram, 415, 20).Trim(),                // u 월렛 mid 20
                    uwalletToken = encoding.GetString(responseTelegram, 435, 40).Trim(),                // u월렛 token 40
                    point = encoding.GetString(responseTelegram, 515, 5).Trim(),                // 포인트 5
                    pointCardNo = encoding.GetString(responseTelegram, 520, 40).Trim(),                // 포인트 카드 번호 40
                    pointMsg = encoding.GetString(responseTelegram, 560, 100).Trim(),                // point alert msg 100
                },
                data = encoding.GetString(responseTelegram, 0, responseTelegram.Length).Trim()
            };
         return result;
            }
            else { // 응답코드 ERROR !!!!! 
                string err_msg = "오류가 발생하였습니다.";
                // As in the card failure, the code at offset 41 drives MESSAGE, and the result has
                // no data member.
                err_msg = getErrorMessage(encoding.GetString(responseTelegram, 41, 4).Trim());

                var result = new
                {
                    sucsess = false,
                    RESPONSECODE = encoding.GetString(responseTelegram, 40, 1).Trim(),
                    ERRORMSG = encoding.GetString(responseTelegram, 41, 4).Trim(),
                    MESSAGE = err_msg,

                    resultData = new {
                    }
                };
                return result;
            }
        }

        /// <summary>
        /// Frames the request differently from the other two paths: there is no CR, and the length
        /// counts only telegram + ETX, with STX and the length placed in front. For example, a
        /// 50-character telegram gives 51, the prefix "0051", and STX + "0051" + 51 characters, 56
        /// sent. Success needs a non-negative readCnt and the two characters at offset 5 to be
        /// neither "NE" nor "KC"; any other pair, including blanks, counts as success.
        /// </summary>
        public object CatPayment(string ip, Int32 port, string telegram) {
            byte[] responseTelegram = new byte[4096];

            Int32 readCnt = 0;
            string telegramLen = string.Empty;

            //전송전문

            string STX;
            STX = Convert.ToChar(0x02).ToString();
            string ETX;
            ETX = Convert.ToChar(0x03).ToString();
            string requestTelegram = "";

            Encoding encoding = Encoding.GetEncoding("ks_c_5601-1987");

            requestTelegram = telegram + ETX;
            telegramLen = string.Format("{0:0000}", requestTelegram.Length);

            requestTelegram = STX + telegramLen + requestTelegram;
            readCnt = KSCATApproval(responseTelegram, ip, port, requestTelegram, requestTelegram.Length, 0);

       if (readCnt >= 0 && encoding.GetString(responseTelegram, 5, 2) != "NE" && encoding.GetString(responseTelegram, 5, 2) != "KC") // 전송정상 && 암호화 리더기 거래 가능 && 리더상태 양호 
       {
            Console.WriteLine("Error Code: 0000");
            // Here RESPONSECODE is readCnt as text, ERRORMSG repeats the approval number at offset
            // 60 (12 bytes), and MESSAGE repeats the name at offset 128 (16 bytes). The code and
            // amount fields from offset 5 to 46 are not trimmed, so they keep any padding.
            var result = new
            {
                sucsess = true,
                RESPONSECODE = readCnt.ToString(),
                ERRORMSG = encoding.GetString(responseTelegram, 60, 12).Trim(),
                MESSAGE = encoding.GetString(responseTelegram, 128, 16).Trim(),
                resultData = new
                {
                    
                    respCode = encoding.GetString(responseTelegram, 5, 2),      //응답코드
                    ICvanCode = encoding.GetString(responseTelegram, 7, 2),     //IC 판별 및 VAN사 구분 코드
                    deviceType = encoding.GetString(responseTelegram, 9, 1),    //단말기 유형
                    deviceConnType = encoding.GetString(responseTelegram, 10,1),//단말기 연결 구분
                    sucsAmount = encoding.GetString(responseTelegram, 11, 9),   //성공처리금액
                    eSignPadAmount = encoding.GetString(responseTelegram, 20, 9),//전자서명패드금액
                    taxAmount = encoding.GetString(responseTelegram, 29, 9),    //세금
                    free_tax_amount = encoding.GetString(responseTelegram, 38, 9),//비과세금액
                    approvalDate = encoding.GetString(responseTelegram, 47, 6).Trim(),      //승인일자 (6)
                    approvalTime = encoding.GetString(responseTelegram, 53, 6).Trim(),      //승인시간 (6)
                    approvalNumber = encoding.GetString(responseTelegram, 60, 12).Trim(),       //승인번호 (12)
                    cardNumber = encoding.GetString(responseTelegram, 72, 20).Trim(),       //마스킹된 카드번호 (20)
                    agreementType = encoding.GetString(responseTelegram, 92, 2).Trim(),     //약정유형 (2) 
                    agreementTypeText = encoding.GetString(responseTelegram, 94, 16).Trim(),   //약정유형명 (16) 
                    installment = encoding.GetString(responseTelegram, 110, 2).Trim(),      //할부 (2) 
                    installmentText = encoding.GetString(responseTelegram, 112, 16).Trim(),    //할부개월명 (16) 
                    issuerName = encoding.GetString(responseTelegram, 128, 16).Trim(),      //발급사명 (16)
                    purchaseName = encoding.GetString(responseTelegram, 144, 16).Trim(),    //매입사명 (16)
                    merchantNo = encoding.GetString(responseTelegram, 160, 40).Trim(),      //가맹점번호 (40)
                    agreementNo = encoding.GetString(responseTelegram, 200, 40).Trim(),     //약정번호 (40)
                    voucherNumber = encoding.GetString(responseTelegram, 240, 20).Trim(),       //전표번호 (20)
                    sales_interval_zero = encoding.GetString(responseTelegram, 260, 4).Trim(),  //매출임시저장사업자등록번호 (4)
                    message = encoding.GetString(responseTelegram, 264, 16).Trim(),        //메시지 (16)
                },
                data = encoding.GetString(responseTelegram, 0, responseTelegram.Length).Trim()
            };
            return result;
        }
        else { //실패처리
                string err_msg = "오류가 발생하였습니다.";

                // The message joins the trimmed 20 bytes at offset 240 and the 16 bytes at offset
                // 128 with no separator, then a space and the 16 bytes at offset 144. If all three
                // fields are blank, the message is a single space.
                err_msg = encoding.GetString(responseTelegram, 240, 20).Trim() +
                encoding.GetString(responseTelegram, 128, 16).Trim() + " " +
                encoding.GetString(responseTelegram, 144, 16).Trim();

    // Unlike the card and barcode failures, RESPONSECODE here is the untrimmed pair from offset 5,
    // and the whole buffer is still returned as data.
    var result = new
    {
        sucsess = false,
        RESPONSECODE = encoding.GetString(responseTelegram, 5, 2),
        ERRORMSG = encoding.GetString(responseTelegram, 60, 12).Trim(),
        MESSAGE = err_msg,

        resultData = new
        {
        },
        data = encoding.GetString(responseTelegram, 0, responseTelegram.Length).Trim()
    };
    return result;
                    }
        }
        /// <summary>
        /// Maps a four-character result code to Korean text with a switch on exact strings. Several
        /// codes share the same text, for example "2201" and "2301" both give "포트열기 실패", so callers
        /// keep the code itself in ERRORMSG beside this message.
        /// </summary>
        public string getErrorMessage(String resultCode) {
            string rtn = "";
            switch (resultCode)
            {
                case "0000": rtn = "정상완료"; break;
                case "1000": rtn = "거래 취소됨"; break;
                case "1001": rtn = "전문 오류"; break;
                case "1002": rtn = "로그생성 실패"; break;
                case "1003": rtn = "이전거래 미완료"; break;
                case "1004": rtn = "시간 초과"; break;
                case "1005": rtn = "현금IC 결제 필요"; break;
                case "1006": rtn = "카드BIN 확인 오류"; break;
                case "1099": rtn = "기타 오류"; break;
                case "2001": rtn = "암호화 리더기 - 포트 오픈 실패"; break;
                case "2002": rtn = "암호화 리더기 - 연결/초기화 실패"; break;
                case "2003": rtn = "암호화 리더기 - 무결성 점검 실패"; break;
                case "2004": rtn = "암호화 리더기 - 카드입력 요청 실패"; break;
                case "2005": rtn = "암호화 리더기 - 카드입력 요청 실패 (fall-back)"; break;
                case "2006": rtn = "암호화 리더기 - 수신 데이터 오류"; break;
                case "2007": rtn = "암호화 리더기 - 2nd Generate 오류 (망취소)"; break;
                case "2008": rtn = "암호화 리더기 - 2nd Generate 오류 (망취소 실패)"; break;
                case "2009": rtn = "암호화 리더기 - 현금IC카드 아님"; break;
                case "2010": rtn = "암호화 리더기 - 계좌정보 없음"; break;
                case "2011": rtn = "암호화 리더기 - 카드정보 오류"; break;
                case "2012": rtn = "암호화 리더기 - 복수계좌 카드"; break;
                case "2013": rtn = "암호화 리더기 - 미지원 기능"; break;
                case "2014": rtn = "암호화 리더기 - 키 공유 실패"; break;
                case "2015": rtn = "암호화 리더기 - IC 카드 미 삽입"; break;
                case "2016": rtn = "암호화 리더기 - MS Read 실패"; break;
                case "2099": rtn = "암호화 리더기 - 기타 오류"; break;
                case "2101": rtn = "사인패드 - 포트 오픈 실패"; break;
                case "2102": rtn = "사인패드 - 연결/초기화 실패"; break;
                case "2103": rtn = "사인패드 - 서명입력 요청 실패"; break;
                case "2104": rtn = "사인패드 - 서명 데이터 요청 실패"; break;
                case "2105": rtn = "사인패드 - 서명 데이터 오류"; break;
                case "2106": rtn = "사인패드 - PIN입력 요청 실패"; break;
                case "2107": rtn = "사인패드 - PIN 데이터 오류"; break;
                case "2108": rtn = "사인패드 - 키 공유 실패"; break;
                case "2199": rtn = "사인패드 - 기타 오류"; break;
                case "2201": rtn = "포트열기 실패"; break;
                case "2202": rtn = "연결/초기화 실패"; break;
                case "2203": rtn = "통신확인 실패"; break;
                case "2204": rtn = "데이터전송 실패"; break;
                case "2205": rtn = "출력 길이 오류"; break;
                case "2206": rtn = "전표 출력 오류"; break;
                case "2299": rtn = "기타 오류"; break;
                case "2301": rtn = "포트열기 실패"; break;
                case "2302": rtn = "연결/초기화 실패"; break;
                case "2303": rtn = "요청 실패"; break;
                case "2304": rtn = "데이터 수신 실패"; break;
                case "2305": rtn = "수신 데이터 오류"; break;
                case "2306": rtn = "사용불가 카드"; break;
                case "2307": rtn = "거래 조건 상이"; break;
                case "2308": rtn = "재거래 요청"; break;
                case "2309": rtn = "취소 (복구)요청"; break;
                case "2310": rtn = "거래불가 발행사"; break;
                case "2311": rtn = "명령 오류"; break;
                case "2312": rtn = "지원 불가 카드"; break;
                case "2313": rtn = "동일한 카드 아님"; break;
                case "2314": rtn = "카드 잔액 이상"; break;
                case "2315": rtn = "SAM 잔액 부족"; break;
                case "2316": rtn = "카드 잔액 부족"; break;
                case "2317": rtn = "카드 인식 오류"; break;
                case "2318": rtn = "마지막 거래 없음"; break;
                case "2319": rtn = "SAM 응답 오류"; break;
                case "2320": rtn = "내역 / 개수 오류"; break;
                case "2321": rtn = "미정의 거래"; break;
                case "2322": rtn = "거래 가능 카드 X"; break;
                case "2323": rtn = "사용 카드 선택 X"; break;
                case "2324": rtn = "Terminal Cancel"; break;
                case "2325": rtn = "서명값 미 존재"; break;
                case "2326": rtn = "다른 APP 카드"; break;
                case "2327": rtn = "카드 미 존재"; break;
                case "2328": rtn = "여러장 카드 입력"; break;
                case "2329": rtn = "미 지원 카드"; break;
                case "2330": rtn = "SAM 없음"; break;
                case "2331": rtn = "요청 데이터 오류"; break;
                case "2332": rtn = "처리 실패"; break;
                case "2399": rtn = "기타 오류"; break;
                case "3001": rtn = "VAN 서버 - 통신 오류"; break;
                case "3002": rtn = "VAN 서버 - 통신 오류 (망취소)"; break;
                case "3003": rtn = "VAN 서버 - 통신 오류 (망취소 실패)"; break;
                case "3099": rtn = "VAN 서버 - 기타 오류"; break;
                case "5001": rtn = "미등록단말기"; break;
                case "5002": rtn = "현금거래불가 (국세청 전화요망)"; break;
                case "5003": rtn = "수신데이타오류"; break;
                case "5004": rtn = "금액오류 (승인금액은 5천원이상)"; break;
                case "5005": rtn = "사용자정보오류"; break;
                case "5006": rtn = "취소내역불일치"; break;
                case "5007": rtn = "설치금액 취소불가"; break;
                case "5008": rtn = "기취소거래"; break;
                case "5009": rtn = "취소불가"; break;
                case "5010": rtn = "timeout"; break;
                case "5011": rtn = "KSNET 전산장애"; break;
                case "5012": rtn = "금액data오류(숫자가 아닌 값 또는 총금액불일치)"; break;
                case "5013": rtn = "포인트승인불가"; break;
                case "5014": rtn = "테스트금액 아님"; break;
                case "5016": rtn = "하위몰사업자정보 없음"; break;
                case "5017": rtn = "발급장치 승인요망 (1111원  또는 999111999원 승인요망)"; break;

                case "6001": rtn = "사업자번호 오류"; break;
                case "6002": rtn = "주민등록번호 오류"; break;
                case "6003": rtn = "비밀번호 오류"; break;
                case "6004": rtn = "인증거래미약정 가맹점"; break;
                case "6005": rtn = "주민등록번호 + 비밀번호 오류"; break;
                case "6006": rtn = "(인증)추후서비스 예정"; break;
                case "6007": rtn = "비밀번호횟수초과"; break;
                case "6008": rtn = "주민번호 또는 사업자번호 오류"; break;
                case "6011": rtn = "CAVV 오류"; break;
                case "6012": rtn = "CAVV 취소후 거래요망"; break;

                case "7001": rtn = "이미 취소된 거래"; break;
                case "7002": rtn = "이미 매입된 거래"; break;
                case "7003": rtn = "원거래 없음"; break;
                case "7570": rtn = "할부가맹점이 아님"; break;
                case "7571": rtn = "가맹점 한도초과"; break;
                case "7803": rtn = "재 조회요망(KSVAN PROCESS ERROR)"; break;
                case "7978": rtn = "가맹점 해지"; break;
                case "7979": rtn = "가맹점 미등록, 해지, 취소, 거래정지 가맹점"; break;

                case "8000": rtn = "신용카드 아님"; break;
                case "8006": rtn = "거래금액 1,000원 미만, 또는 99,999,999이상 금액 오류"; break;
                case "8009": rtn = "거래금액 미입력"; break;
                case "8032": rtn = "할부금액 오류"; break;
                case "8037": rtn = "카드번호 잘못입력 (Check Digit Error)"; break;
                case "8038": rtn = "Data Format 오류"; break;
                case "8110": rtn = "Key-In 불가카드"; break;
                case "8120": rtn = "Key-in 불가가맹점"; break;
                case "8314": rtn = "유효기간 경과카드"; break;
                case "8324": rtn = "거래정지카드(B/L)"; break;
                case "8325": rtn = "3일 사용한도액 초과"; break;
                case "8326": rtn = "월 사용한도액 초과"; break;
                case "8327": rtn = "1회 사용한도액 초과"; break;
                case "8328": rtn = "사용 횟수 초과"; break;
                case "8329": rtn = "1일 사용한도 초과"; break;
                case "8330": rtn = "일 사용횟수 초과"; break;
                case "8331": rtn = "월 사용횟수 초과"; break;
                case "8332": rtn = "년 사용횟수 초과"; break;
                case "8350": rtn = "도난, 분실카드"; break;
                case "8373": rtn = "카드사 전화요망"; break;
                case "8375": rtn = "기타 에러 처리"; break;
                case "8380": rtn = "카드사장애 무응답 또는 지연응답시 (timeout)"; break;
                case "8381": rtn = "전산장애 KSNET 전화요망"; break;
                case "8393": rtn = "할부개월수 오류"; break;
                case "8417": rtn = "할부불가"; break;
                case "8418": rtn = "Service 불가카드"; break;
                case "8501": rtn = "sub 몰사업자오류"; break;
                case "8502": rtn = "할부한도초과 사용금액 수정요망"; break;
                case "8551": rtn = "자동차감 승인금액 오류 (보험구매 할부결제시)"; break;
                case "8552": rtn = "자동차감 할부기간 오류 (보험구매 할부결제시)"; break;
                case "8553": rtn = "포인트리(pointree)카드 미소지자 (보험구매 할부결제시)"; break;
                case "8554": rtn = "기타 자동차감 사용불가 (보험구매 할부결제시)"; break;
                case "8555": rtn = "부분매입취소금액이 취소대상잔액보다 큰 경우"; break;
                case "8556": rtn = "원거래 전체취소시 부분매입취소내역이 있는 경우 (부분취소 유도)"; break;
                // Any unlisted code, such as "5015" or "6009", an empty string or null lands here
                // and gets "기타 오류", the same text as 1099, 2299 and 2399.
                default: rtn = "기타 오류"; break;
            }
            return rtn;
        }
    }
}
