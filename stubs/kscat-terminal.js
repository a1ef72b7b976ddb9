// Stand-in for the payment terminal and its approval service: a device and a payment service,
// not rebuilt. It answers each request telegram of the payment bridge with one reply, in the
// layouts that KsnetKSCAT/Startup.cs reads, for one fixed test card.
//   node stubs/kscat-terminal.js PORT [CODE]
// listens on 127.0.0.1:PORT (0 picks a free port; the port is printed). CODE is the code the
// customer shows, handed out on a code request; without it that request times out (1004).
const net = require('net');

const [port, customerCode] = process.argv.slice(2);
const STX = '\x02';
const ETX = '\x03';
const CR = '\r';
const card = {
  number: '123456******7890',
  longNumber: '1234-56**-****-7890',
  name: 'TEST CARD',
  issuer: 'TEST ISSUER',
  purchaser: 'TEST PURCHASER',
  merchant: 'TEST MERCHANT 0001',
};
let approvals = 0;

// A space-padded reply of the given width; fields maps each offset to its text.
function reply(width, fields) {
  const bytes = Buffer.alloc(width, ' ');
  for (const [offset, text] of Object.entries(fields)) bytes.write(text, Number(offset), 'ascii');
  return bytes;
}

function approval() {
  const two = (n) => String(n).padStart(2, '0');
  const now = new Date();
  return {
    date: two(now.getFullYear() % 100) + two(now.getMonth() + 1) + two(now.getDate()),
    time: two(now.getHours()) + two(now.getMinutes()) + two(now.getSeconds()),
    number: String(++approvals).padStart(8, '0'),
  };
}

// LLLL STX body ETX CR: a card approval, or a barcode approval when the body ends in the
// 650-wide code field and "X".
function cardOrBarcode(request) {
  const frame = /^(\d{4})\x02([\s\S]*)\x03\r$/.exec(request);
  const body = frame && Number(frame[1]) === request.length - 4 ? frame[2] : '';
  const framed = (width, fields) => reply(width, { 0: String(width - 4).padStart(4, '0') + STX, [width - 2]: ETX + CR, ...fields });
  if (!body) return framed(368, { 40: 'X', 41: '1001' });
  const a = approval();
  if (body.length >= 651 && body.endsWith('X') && /^\d{4}$/.test(body.substr(-651, 4))) {
    return framed(662, { 40: 'O', 41: '0000', 149: a.date, 155: a.time, 162: a.number });
  }
  return framed(368, { 40: 'O', 41: '0000', 49: a.date, 55: a.time, 62: card.number, 78: card.name, 94: a.number });
}

// STX LLLL body ETX [CR]: the code request when the body starts with "BQ", else a CAT payment.
function codeOrCat(request) {
  const frame = /^\x02(\d{4})([\s\S]*?)\x03\r?$/.exec(request);
  const valid = frame && Number(frame[1]) === request.length - 5;
  const body = valid ? frame[2] : '';
  const framed = (width, fields) => reply(width, { 0: STX + String(width - 5).padStart(4, '0'), [width - 1]: ETX, ...fields });
  if (body.startsWith('BQ')) {
    const code = customerCode || '';
    return reply(18 + code.length, {
      0: STX + String(13 + code.length).padStart(4, '0') + 'BQ',
      7: code ? '0000' : '1004',
      12: code ? String(code.length).padStart(4, '0') + code : '',
      [16 + code.length]: ETX + CR,
    });
  }
  if (!body) return framed(281, { 5: 'NE', 128: 'TELEGRAM ERROR', 144: valid ? 'EMPTY BODY' : 'BAD LENGTH' });
  const a = approval();
  return framed(281, {
    5: '00', 11: '000000000'.repeat(4), 47: a.date, 53: a.time, 60: a.number, 72: card.longNumber,
    128: card.issuer, 144: card.purchaser, 160: card.merchant, 264: 'APPROVED',
  });
}

const server = net.createServer((socket) => {
  const chunks = [];
  socket.on('data', (chunk) => chunks.push(chunk));
  socket.on('end', () => {
    const request = Buffer.concat(chunks).toString('latin1');
    socket.end(request.startsWith(STX) ? codeOrCat(request) : cardOrBarcode(request));
  });
});
server.listen(Number(port), '127.0.0.1', () => console.log(`listening on 127.0.0.1:${server.address().port}`));
