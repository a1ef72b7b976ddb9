// Receipt printing through edge-js, as the app calls the module, on the printer stand-in:
// socat gives a pty whose bytes land in a file, and stubs/ptymodem lets Mono open it.
const { test } = require('node:test');
const assert = require('node:assert');
const { spawn, execFileSync } = require('node:child_process');
const fs = require('node:fs');
const os = require('node:os');
const path = require('node:path');
const { load } = require('../example');

const print = load('SerialPrint');

async function until(condition) {
  for (let tries = 0; !condition(); tries++) {
    if (tries === 100) throw new Error('timed out');
    await new Promise((resolve) => setTimeout(resolve, 50));
  }
}

const plainEnv = { ...process.env, LD_PRELOAD: '' };

async function printer(t) {
  const dir = fs.mkdtempSync(path.join(os.tmpdir(), 'printer-'));
  const port = path.join(dir, 'ttyPRINTER');
  const file = path.join(dir, 'printed');
  const socat = spawn('socat', ['-u', `pty,raw,echo=0,link=${port}`, `CREATE:${file}`], { env: plainEnv });
  t.after(() => socat.kill());
  await until(() => fs.existsSync(port));
  return { port, file };
}

test('jobs are written to the port in order, at the requested baud rate', async (t) => {
  const { port, file } = await printer(t);
  const jobs = [Buffer.from('RECEIPT LINE\n'), Buffer.from([0x1d, 0x56, 0x41, 0x00])];
  assert.deepStrictEqual(print({ port, baud_rate: 9600, jobs }, true), { success: true });
  const expected = Buffer.concat(jobs);
  await until(() => fs.existsSync(file) && fs.statSync(file).size >= expected.length);
  assert.deepStrictEqual(fs.readFileSync(file), expected);
  assert.strictEqual(execFileSync('stty', ['-F', port, 'speed'], { env: plainEnv }).toString().trim(), '9600');
});

test('a failure after opening the port closes it', async (t) => {
  const { port } = await printer(t);
  const device = fs.realpathSync(port);
  const result = print({ port, baud_rate: 9600, jobs: [Buffer.from('x'), 'not bytes'] }, true);
  assert.strictEqual(result.success, false);
  const open = fs.readdirSync('/proc/self/fd').filter((fd) => {
    try { return fs.readlinkSync(`/proc/self/fd/${fd}`) === device; } catch { return false; }
  });
  assert.deepStrictEqual(open, []);
});

test('a port that does not exist gives the failure with its message and port', () => {
  const result = print({ port: '/nonexistent/ttyS9', baud_rate: 9600, jobs: [Buffer.from('x')] }, true);
  assert.strictEqual(result.success, false);
  assert.match(result.msg, /No such file or directory/);
  assert.strictEqual(result.comport, '/nonexistent/ttyS9');
});
