// Payments through edge-js, as the app calls the payment bridge, against the terminal stand-in.
const { test, before, after } = require('node:test');
const assert = require('node:assert');
const { spawn } = require('node:child_process');
const net = require('node:net');
const path = require('node:path');
const { load } = require('../example');

const invoke = load('KsnetKSCAT');
const terminals = [];
let withCode;
let withoutCode;

// The module blocks this process while it waits for a reply, so each stand-in runs in its own.
function startTerminal(...args) {
  const stub = path.join(__dirname, '..', 'stubs', 'kscat-terminal.js');
  const child = spawn(process.execPath, [stub, '0', ...args], { env: { ...process.env, LD_PRELOAD: '' } });
  terminals.push(child);
  return new Promise((resolve) => child.stdout.once('data', (line) => resolve(Number(/:(\d+)/.exec(line)[1]))));
}

const pay = (port, type, telegram, qrcode = '') => invoke({ ip: '127.0.0.1', port, type, telegram, qrcode }, true);

before(async () => {
  withCode = await startTerminal('QR-0123456789');
  withoutCode = await startTerminal();
});
after(() => terminals.forEach((child) => child.kill()));

test('card payments are approved, each with its own approval number', () => {
  const first = pay(withCode, 'card', 'CARD REQUEST');
  assert.strictEqual(first.sucsess, true);
  assert.strictEqual(first.MESSAGE, '거래 승인');
  assert.match(first.resultData.date, /^\d{6}$/);
  assert.match(first.resultData.time, /^\d{6}$/);
  assert.strictEqual(first.resultData.cardName, 'TEST CARD');
  const second = pay(withCode, 'card', 'CARD REQUEST');
  assert.strictEqual(second.sucsess, true);
  assert.notStrictEqual(second.resultData.approveNum, first.resultData.approveNum);
});

test('a card payment with an empty telegram is refused with the code turned into text', () => {
  const result = pay(withCode, 'card', '');
  assert.deepStrictEqual([result.sucsess, result.RESPONSECODE, result.ERRORMSG, result.MESSAGE], [false, 'X', '1001', '전문 오류']);
});

test('a barcode payment with a scanned code is approved', () => {
  const result = pay(withoutCode, 'barcode', 'BARCODE REQUEST', 'QR-9876543210');
  assert.strictEqual(result.sucsess, true);
  assert.match(result.resultData.approveNum, /^\d+$/);
  assert.match(result.resultData.date, /^\d{6}$/);
});

test('a barcode payment without a code asks the terminal for one', () => {
  const approved = pay(withCode, 'barcode', 'BARCODE REQUEST');
  assert.strictEqual(approved.sucsess, true);
  assert.match(approved.resultData.approveNum, /^\d+$/);
  const refused = pay(withoutCode, 'barcode', 'BARCODE REQUEST');
  assert.deepStrictEqual([refused.sucsess, refused.RESPONSECODE, refused.ERRORMSG, refused.MESSAGE], [false, 'X', '1004', '시간 초과']);
});

test('a CAT payment is approved, and refused for an empty telegram', () => {
  const approved = pay(withCode, 'cat', 'CAT REQUEST');
  assert.strictEqual(approved.sucsess, true);
  assert.strictEqual(approved.resultData.respCode, '00');
  assert.strictEqual(approved.MESSAGE, 'TEST ISSUER');
  assert.match(approved.resultData.approvalNumber, /^\d+$/);
  const refused = pay(withCode, 'cat', '');
  assert.deepStrictEqual([refused.sucsess, refused.RESPONSECODE, refused.MESSAGE], [false, 'NE', 'TELEGRAM ERROR EMPTY BODY']);
});

test('a payment sent where nothing listens fails', async () => {
  const server = net.createServer().listen(0, '127.0.0.1');
  await new Promise((resolve) => server.once('listening', resolve));
  const { port } = server.address();
  await new Promise((resolve) => server.close(resolve));
  assert.strictEqual(pay(port, 'cat', 'CAT REQUEST').sucsess, false);
});
